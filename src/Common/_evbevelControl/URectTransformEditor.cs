/*
 * Inspector editor for URectTransform controls. After the base inspector setup, it adds a
 * URectTransformInspector to the inspector object and points it at the control's GameObject.
 * Targets of any other type get nothing added, and each call adds a fresh inspector component.
 */
using Autofac;
using Autofac.Features.AttributeFilters;
using UnityEngine;
using UnityEngine.UI;
using IContainer = Autofac.IContainer;

namespace Common._evbevelControl
{
    [ControlEditor(typeof(URectTransform))]
    [Register(typeof(IEditor), nameof(URectTransformEditor))]
    public class URectTransformEditor : Editor
    {

        public const string ResourcePath = "urecttransformeditor";
        public override string BarTitle => "布局";
        public override string ResPath => ResourcePath;

        public override void OnInspectorGui()
        {
            base.OnInspectorGui();

            var urecttransform = base.Target as URectTransform;

            if (urecttransform == null)
            {
                return;
            }

            var inspector = InspectorGameObject.AddComponent<URectTransformInspector>();
            inspector.Target = urecttransform.gameObject;
        }
    }

}
