namespace Common
{
    /// <summary>
    /// 提供zip压缩解压
    /// </summary>
    public interface IZip
    {
        ///<summary>
        /// 压缩文件
        ///</summary>
        ///<param name="sourceDirectory">原文件目录</param>
        ///<param name="zipFileName">生成的zip文件名称</param>
        void Create(string zipFileName, string sourceDirectory);

        ///<summary>
        /// 解压缩
        ///</summary>
        ///<param name="zipFileName">压缩文件名称</param>
        ///<param name="targetDirectory">解压路径</param>
        void Extract(string zipFileName, string targetDirectory);
    }
}
