namespace OwnBuilt.UI
{
    /// <summary>
    /// The button sets a message box offers.
    /// </summary>
    public enum MessageBoxDefaultType
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
    }

    public enum MessageBoxIcon
    {
        None,
        Information,
        Warning,
        Error,
    }
}
