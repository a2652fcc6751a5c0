using System;

namespace Inspector.UI
{
    /// <summary>
    /// Marks a member the inspector does not show.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideIn_InspectorAttribute : Attribute
    {
    }
}
