/*
 * Extension helpers for IControl components that find the control flagged Is3dpControl on a
 * GameObject, name a control by its short type name and resolve a runtime context for it from the
 * Autofac container. GetRuntimeContext ties these together. It asks the container for the current
 * runtime mode, then resolves an edit or play context registered under the control's type name and
 * points that context at the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;

namespace Common._evbevelControl
{
    public static class ControlUtility
    {
        /// <summary>
        /// Scratch list shared by every IsIn3DpControl call and filled by GetComponents on each
        /// use.
        /// </summary>
        private static readonly List<IControl> Controls = new List<IControl>();

        public static string GetControlType(this IControl control)
        {
            IControl c = control;
            // A flagged control on the same GameObject overrides the one passed in, so every
            // control on that object reports the flagged control's type name.
            IControl controlAuthority = Get3DpControl<IControl>(control.gameObject);
            if (controlAuthority != null)
            {
                c = controlAuthority;
            }

            // Keeps the part after the last dot, e.g. A.B.Widget becomes Widget.
            string[] array = c.GetType().ToString().Split('.');
            return array[array.Length - 1];
        }
        public static T GetControl<T>(this UnityEngine.GameObject gameObject)
        {
            return gameObject.GetComponent<T>();
        }
        public static T Get3DpControl<T>(this UnityEngine.GameObject gameObject) where T : IControl
        {
            var components = gameObject.GetComponents<T>();

            T result = default(T);

            foreach (var item in components)
            {
                if (!item.Is3dpControl)
                {
                    continue;
                }

                result = item;
                break;
            }

            // Returns the first flagged component in GetComponents order, or default (null) when
            // none is flagged.
            return result;
        }
        public static bool IsIn3DpControl(this IControl control)
        {
            if (control.Is3dpControl)
                return true;

            control.gameObject.GetComponents(Controls);
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i].Is3dpControl)
                    return true;

            }

            Controls.Clear();
            return false;
        }
        public static IControl[] GetControls(this UnityEngine.GameObject gameObject)
        {
            // Searches this object and its children, keeping only controls flagged Is3dpControl.
            return gameObject.GetComponentsInChildren<IControl>().Where((control) => control.Is3dpControl).ToArray();
        }

        public static IControl[] GetAllControls(this UnityEngine.GameObject gameObject)
        {
            return gameObject.GetComponentsInChildren<IControl>();
        }
        public static IRuntimeContext GetRuntimeContext(this IControl control)
        {
            if (IsNull(control))
            {
                return null;
            }
            else
            {
                var container = DependencyInjection.Container;

                if (container.Resolve<IRuntime>().Mode == RuntimeMode.Edit)
                {
                    return GetRuntimeContext<IEditRuntimeContext>(container, control);
                }
                else
                {
                    return GetRuntimeContext<IPlayRuntimeContext>(container, control);
                }
            }
        }

        private static bool IsNull<T>(T obj)
        {
            return EqualityComparer<T>.Default.Equals(obj, default(T));
        }

        private static IRuntimeContext GetRuntimeContext<T>(IContainer container, IControl control)
            where T : IRuntimeContext
        {
            // Returns null when no context of this kind is registered under the control's type
            // name.
            if (!container.IsRegisteredWithKey<T>(GetControlType(control)))
            {
                return null;
            }

            T play = container.ResolveKeyed<T>(GetControlType(control));

            // The resolved context is bound to this control and its GameObject before it is
            // returned.
            play.Target = control;
            play.gameObject = control.gameObject;
            return play;
        }
    }
}
