using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;

namespace Common
{
    [Register(Singleton = true)]
    public class EditorManager : IEditorManager
    {
        private readonly Dictionary<Type, Type> _editors = DependencyInjection.LoadedTypes()
            .Where(type => typeof(IEditor).IsAssignableFrom(type) && !type.IsAbstract && type.GetCustomAttribute<ControlEditorAttribute>() != null)
            .ToDictionary(type => type.GetCustomAttribute<ControlEditorAttribute>().ComponentType);

        /// <summary>
        /// A new editor each call; null when no editor is marked for exactly this type.
        /// </summary>
        public IEditor GetEditor(Type component)
        {
            return _editors.TryGetValue(component, out var editor) ? (IEditor)Activator.CreateInstance(editor) : null;
        }
    }
}
