namespace Common.Sketchpads
{
    /// <summary>
    /// None is the unset default value.
    /// </summary>
    public enum EditViewModeType
    {
        None,
        /// <summary>
        /// 正交模式
        /// </summary>
        Orthogonality,
        /// <summary>
        /// 世界模式
        /// </summary>
        World,
    }

    /// <summary>
    /// 画布的关联方式
    /// </summary>
    public enum RenderSpace
    {
        /// <summary>
        /// 屏幕空间
        /// </summary>
        ScreenSpace,
        /// <summary>
        /// 世界空间
        /// </summary>
        WorldSpace,
    }
}
