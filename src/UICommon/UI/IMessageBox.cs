/*
 * Shows a titled message box, and the callback receives an int result.
 */
using System;

using OwnBuilt.UI;

namespace UICommon.UI
{
    public interface IMessageBox
    {
        void Show(string title, string message, MessageBoxDefaultType type, Action<int> callBack, MessageBoxIcon icon = default(MessageBoxIcon));
    }
}
