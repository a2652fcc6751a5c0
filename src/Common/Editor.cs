using System.IO;
using Autofac;
using Common._evbevelControl;
using UICommon.ResourcesLoader;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Base of the inspector editors: the view at ResPath under the editor root is built as
    /// InspectorGameObject, then OnInspectorGui binds it to Target.
    /// </summary>
    public abstract class Editor : IEditor
    {
        public virtual string BarIcon => string.Empty;

        public virtual string BarTitle => string.Empty;

        public string BarTitleGroup { get; set; }

        public IControl _evbeVelControl { get; set; }

        public object Target { get; set; }

        /// <summary>
        /// The view's bundle, relative to the editor root; the view asset is named as its last part.
        /// </summary>
        public abstract string ResPath { get; }

        public GameObject InspectorGameObject { get; private set; }

        public virtual void OnInspectorGui()
        {
        }

        public GameObject CreateInspectorGui()
        {
            var loader = DependencyInjection.Container.Resolve<IEditorResourceLoader>();
            loader.LoadSync<GameObject>(ResPath, Path.GetFileName(ResPath), view =>
            {
                InspectorGameObject = UnityEngine.Object.Instantiate(view);
            });
            OnInspectorGui();
            return InspectorGameObject;
        }

        public virtual void Destroy()
        {
            UnityEngine.Object.Destroy(InspectorGameObject);
        }
    }
}
