using UnityEngine.UI;

namespace OwnBuilt.UI
{
    /// <summary>
    /// The input field of the rect-transform panel.
    /// </summary>
    public class CustomInputField : InputField
    {
    }
}
