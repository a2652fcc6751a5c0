/*
 * Inspector editor for UTransform controls, using the same bar title as the rect editor. After
 * base setup it adds a UTransformInspector to the inspector object, aimed at the control's
 * GameObject, and adds nothing when the target is not a UTransform.
 */
using Autofac;
using Autofac.Features.AttributeFilters;
using UnityEngine;
using UnityEngine.UI;

namespace Common._evbevelControl
{
    [ControlEditor(typeof(UTransform))]
    [Register(typeof(IEditor), nameof(UTransformEditor))]
    public class UTransformEditor : Editor
    {
        public const string ResourcePath = "UiEditor/Controls/Inspector/UTransformEditor";
        public override string BarTitle => "布局";
        public override string ResPath => "utransformeditor";

        public override void OnInspectorGui()
        {
            base.OnInspectorGui();

            var utransform = base.Target as UTransform;

            if (utransform == null)
            {
                return;
            }

            var inspector = InspectorGameObject.AddComponent<UTransformInspector>();
            inspector.Target = utransform.gameObject;

        }
    }

}
