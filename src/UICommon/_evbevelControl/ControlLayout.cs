namespace UICommon._evbevelControl
{
    /// <summary>
    /// 布局属性 of a control.
    /// </summary>
    public class ControlLayout
    {
    }
}
