/*
 * Window that starts itself under the runtime stage's root canvas on its first Show; later calls
 * only show it again. Destroy clears the flag, so the next Show starts it again. OnStart follows
 * startup with OnShow.
 */
using Autofac;
using Autofac.Core;
using UIFramework.UI;
using UnityEngine;

namespace UICommon.UI
{
    public class RuntimeWindow : Window
    {
        private bool _bInitialize = false;
        public RuntimeWindow(string prefab, IWindowView view = null)
            : base(prefab, view)
        {
        }

        public override void Show()
        {
            if ( ! _bInitialize)
            {
                _bInitialize = true;

                IContainer di = DependencyInjection.Container;
                // A null RootCanvas passes a null parent to Start.
                Transform parentTransform = di.Resolve<IRuntimeStage>().RootCanvas?.transform;
                Start(parentTransform);
            }
            else
            {
                base.Show();
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            _bInitialize = false;
        }

        protected override void OnStart(GameObject gameObject)
        {
            base.OnStart(gameObject);
            OnShow();
        }

    }
}
