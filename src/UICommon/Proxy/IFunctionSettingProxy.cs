namespace UICommon.Proxy
{
    /// <summary>
    /// 各项系统功能配置属性
    /// </summary>
    public interface IFunctionSettingProxy
    {
        /// <summary>
        /// 使用3d控件属性面板样式(默认为false)
        /// </summary>
        bool IsUse3DpOperationPanel { get; }

        /// <summary>
        /// 资源本地绑定开关(默认为false)
        /// </summary>
        bool IsLocalAssetsBindingEnable { get; }

        /// <summary>
        /// 使用Unity原生皮肤
        /// </summary>
        bool IsUseUnityNativeSkin { get; }
    }
}
