/*
 * Extension method that collects the inspector editors for the UIMonoBehaviour components on a
 * control's GameObject. The components are sorted, each component type is mapped to an editor
 * through the IEditorManager resolved from the DI container, and each editor found is bound to its
 * control and component before it is returned.
 */
using System;
using System.Collections.Generic;

using Autofac;

using Common;
using Common._evbevelControl;

using UICommon._evbevelControl.ControlTransition;
using UIWidgets;
using UnityEngine.UI;

namespace UICommon._evbevelControl
{
    public static class ControlEditor
    {
        public static List<IEditor> GetEditors(this IControl control)
        {
            var components = new List<UIMonoBehaviour>(control.gameObject.GetComponents<UIMonoBehaviour>());
            components.Sort((x, y) =>
            {
                return y.gameObject.GetInstanceID().CompareTo(x.gameObject.GetInstanceID());
            });

            return GetEditors(components);
        }

        static List<IEditor> GetEditors(IEnumerable<UIMonoBehaviour> components)
        {
            var result = new List<IEditor>();
            var manager = DependencyInjection.Container.Resolve<IEditorManager>();
            foreach (var component in components)
            {
                var editor = manager.GetEditor(component.GetType());
                // Component types with no registered editor are skipped, so the result can be
                // shorter than the component list, or empty.
                if (editor != null)
                {
                    // Looks up the Control component on the same GameObject, and Unity's
                    // GetComponent returns null when there is none.
                    editor._evbeVelControl = component.gameObject.GetComponent<Control>();
                    editor.Target = component;
                    result.Add(editor);
                }
            }

            return result;
        }
    }
}
