namespace UICommon.ResourcePath
{
    /// <summary>
    /// 不同平台资源加载路径解析器
    /// </summary>
    public interface IResourcePath
    {
        /// <summary>
        /// 运行时根目录
        /// </summary>
        string RuntimeRoot { get; }

        /// <summary>
        /// 运行时配置目录
        /// </summary>
        string RuntimeConfigurationRoot { get; }

        /// <summary>
        /// 当前设计器配置目录
        /// </summary>
        string ConfigurationRoot { get; }

        /// <summary>
        /// 编辑器根目录
        /// </summary>
        string EditorRoot { get; }

        /// <summary>
        /// 字体相对目录
        /// </summary>
        string FontRoot { get; }
    }
}
