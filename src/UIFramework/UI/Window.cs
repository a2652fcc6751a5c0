using System.IO;
using Autofac;
using UICommon.ResourcesLoader;
using UnityEngine;

namespace UIFramework.UI
{
    /// <summary>
    /// Is handed a window's object once it is built.
    /// </summary>
    public interface IWindowView
    {
        void OnStart(GameObject gameObject);
    }

    /// <summary>
    /// A window built from a prefab: a bundle under the runtime root whose asset is named as the
    /// bundle's last part.
    /// </summary>
    public abstract class Window
    {
        private readonly string _prefab;
        private readonly IWindowView _view;
        private GameObject _gameObject;

        protected Window(string prefab, IWindowView view = null)
        {
            _prefab = prefab;
            _view = view;
        }

        protected void Start(Transform parent)
        {
            var loader = DependencyInjection.Container.Resolve<IRuntimeResourceLoader>();
            loader.LoadSync<GameObject>(_prefab, Path.GetFileName(_prefab), prefab =>
            {
                _gameObject = Object.Instantiate(prefab, parent);
            });
            OnStart(_gameObject);
        }

        protected virtual void OnStart(GameObject gameObject)
        {
            _view?.OnStart(gameObject);
        }

        public virtual void Show()
        {
            OnShow();
        }

        protected virtual void OnShow()
        {
            _gameObject.SetActive(true);
        }

        public virtual void Destroy()
        {
            Object.Destroy(_gameObject);
            _gameObject = null;
        }
    }
}
