using System;

namespace Common
{
    /// <summary>
    /// Marks an editor as the one for components of exactly this type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ControlEditorAttribute : Attribute
    {
        public ControlEditorAttribute(Type componentType)
        {
            ComponentType = componentType;
        }

        public Type ComponentType { get; }
    }
}
