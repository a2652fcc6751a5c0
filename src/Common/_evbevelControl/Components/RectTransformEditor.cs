/*
 * Builds the layout panel for a ControlTransform target. On first use it finds each input field by
 * child path and caches them in a RectTransformInspector component. Later calls reuse that
 * component and only rebind it. Its anchor-presets popup is wired once per panel and acts on
 * whichever target is current when the button is clicked.
 */
using Autofac;
using OwnBuilt.UI.Extension;
using UnityEngine;
using UnityEngine.UI;

namespace Common._evbevelControl.Components
{
    /// <summary>
    /// Links this editor to ControlTransform targets and registers it under the IEditor key
    /// "RectTransformEditor".
    /// </summary>
    [ControlEditor(typeof(ControlTransform))]
    [RegisterAttribute(typeof(IEditor), "RectTransformEditor")]
    public class RectTransformEditor : global::Common.Editor
    {
        public override string BarTitle
        {
            get
            {
                return "布局";
            }
        }

        public override string ResPath
        {
            get
            {
                return "UiEditor/Controls/Inspector/RectTransformEditor";
            }
        }

        /// <summary>
        /// Nothing in this class assigns it, so it stays true.
        /// </summary>
        private bool is2DrenderMode = true;
        /// <summary>
        /// Reassigned on every OnInspectorGui call. The presets click handler reads this field when
        /// clicked, so it always acts on the latest target.
        /// </summary>
        private ControlTransform _controlTransform;

        public override void OnInspectorGui()
        {
            base.OnInspectorGui();
            // Targets that are not a ControlTransform get no binding at all.
            _controlTransform = Target as ControlTransform;
            if (_controlTransform == null) return;
            // An existing RectTransformInspector means the fields were already looked up; the
            // lookups below run only on the first call for this panel. A path missing from the
            // panel makes Find return null, and the chained call then throws.
            var inspector = InspectorGameObject.GetComponent<RectTransformInspector>();
            if (inspector == null)
            {
                inspector = InspectorGameObject.AddComponent<RectTransformInspector>();

                inspector.PositionX = InspectorGameObject.transform.Find("Position/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.PositionY = InspectorGameObject.transform.Find("Position/Horizontal/Y").GetComponentInChildren<InputField>();
                inspector.PositionZ = InspectorGameObject.transform.Find("Position/Horizontal/Z").GetComponentInChildren<InputField>();


                inspector.RotationX = InspectorGameObject.transform.Find("Rotation/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.RotationY = InspectorGameObject.transform.Find("Rotation/Horizontal/Y").GetComponentInChildren<InputField>();
                inspector.RotationZ = InspectorGameObject.transform.Find("Rotation/Horizontal/Z").GetComponentInChildren<InputField>();

                inspector.ScaleX = InspectorGameObject.transform.Find("Scale/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.ScaleY = InspectorGameObject.transform.Find("Scale/Horizontal/Y").GetComponentInChildren<InputField>();
                inspector.ScaleZ = InspectorGameObject.transform.Find("Scale/Horizontal/Z").GetComponentInChildren<InputField>();

                inspector.SizeX = InspectorGameObject.transform.Find("Size/Horizontal/Width").GetComponentInChildren<InputField>();
                inspector.SizeY = InspectorGameObject.transform.Find("Size/Horizontal/Height").GetComponentInChildren<InputField>();


                inspector.AnchorMaxX = InspectorGameObject.transform.Find("AnchorMax/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.AnchorMaxY = InspectorGameObject.transform.Find("AnchorMax/Horizontal/Y").GetComponentInChildren<InputField>();

                inspector.AnchorMinX = InspectorGameObject.transform.Find("AnchorMin/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.AnchorMinY = InspectorGameObject.transform.Find("AnchorMin/Horizontal/Y").GetComponentInChildren<InputField>();

                inspector.AnchorOffsetMinX = InspectorGameObject.transform.Find("AnchorOffsetMin/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.AnchorOffsetMinY = InspectorGameObject.transform.Find("AnchorOffsetMin/Horizontal/Y").GetComponentInChildren<InputField>();

                // The path must match the panel's child name exactly as spelled here;
                // CheckRenderMode uses the same spelling.
                inspector.AnchorOffsetMaxX = InspectorGameObject.transform.Find("AnchorOffetMax/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.AnchorOffsetMaxY = InspectorGameObject.transform.Find("AnchorOffetMax/Horizontal/Y").GetComponentInChildren<InputField>();

                inspector.PivotX = InspectorGameObject.transform.Find("Pivot/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.PivotY = InspectorGameObject.transform.Find("Pivot/Horizontal/Y").GetComponentInChildren<InputField>();

                inspector.AnchorPosition2dX = InspectorGameObject.transform.Find("AnchorPosition2D/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.AnchorPosition2dY = InspectorGameObject.transform.Find("AnchorPosition2D/Horizontal/Y").GetComponentInChildren<InputField>();

                inspector.AnchorPosition3dX = InspectorGameObject.transform.Find("AnchorPosition3D/Horizontal/X").GetComponentInChildren<InputField>();
                inspector.AnchorPosition3dY = InspectorGameObject.transform.Find("AnchorPosition3D/Horizontal/Y").GetComponentInChildren<InputField>();
                inspector.AnchorPosition3dZ = InspectorGameObject.transform.Find("AnchorPosition3D/Horizontal/Z").GetComponentInChildren<InputField>();

                // These fields show TextSizeDelta, the size used when the target has no
                // RectTransform.
                inspector.TextSizeX = InspectorGameObject.transform.Find("Text3DSize/Horizontal/Width").GetComponentInChildren<InputField>();
                inspector.TextSizeY = InspectorGameObject.transform.Find("Text3DSize/Horizontal/Height").GetComponentInChildren<InputField>();


                // is2DrenderMode is always true here, so every 2D row is shown and the
                // AnchorPosition3D row is hidden.
                CheckRenderMode(InspectorGameObject, is2DrenderMode);
                inspector.BtnAnchorPresets= InspectorGameObject.transform.Find("AnchorPresets/Button").GetComponent<Button>();
            }
            // Bind and BindLayout run on every call, including repeat calls for an existing
            // inspector; BindLayout wires the presets only once.
            inspector.Bind(_controlTransform);
            BindLayout(inspector);
        }

        private void BindLayout(RectTransformInspector inspector)
        {
            Button caller = inspector.BtnAnchorPresets;
            // A target without a RectTransform leaves the presets button unwired. A later
            // RectTransform target can still wire it.
            if (_controlTransform.GetComponent<RectTransform>() == null)
            {
                return;
            }
            Transform anchorPresetsTransform = this.InspectorGameObject.transform.Find("AnchorPresets/RectTransformSetter");
            if (anchorPresetsTransform == null)
            {
                // Thrown when the panel has no AnchorPresets/RectTransformSetter child; the
                // message says the panel object is outdated and should be updated.
                throw new System.NotSupportedException("当前工程UI中RectTransformEditor对象应该是旧的，请更新");
            }
            GameObject anchorPresets = anchorPresetsTransform.gameObject;
            // The setter behaviour, modal dialog and listeners are added once per panel; the click
            // reads the current target, so a repeat bind has nothing to add.
            if (anchorPresets.GetComponent<RectTransformSetterBehavior>() != null) return;
            RectTransformSetterBehavior behavior = anchorPresets.AddComponent<RectTransformSetterBehavior>();
            // Captures the inspector from the first binding, which is the same cached component on
            // every later call.
            behavior.OnRectTransformValueChanged.AddListener(inspector.UpdateText);
            // Copies the chosen style's sprite and label onto the presets button.
            behavior.OnLayoutStyleChanged.AddListener((sprite, text) =>
            {
                caller.GetComponent<Image>().sprite = sprite;
                caller.GetComponentInChildren<Text>().text = text;
            });
            // Touching the modal backdrop only hides the presets popup.
            ModalDialog modalDialog = anchorPresets.AddComponent<ModalDialog>();
            modalDialog.OnTouchEvent.AddListener(() =>
            {
                anchorPresets.SetActive(false);
            });
            caller.onClick.AddListener(() =>
            {
                // The popup is loaded from the current target's transform before it is shown, so
                // it opens with up-to-date values.
                behavior.UpdateRectTransform(_controlTransform.transform);
                anchorPresets.SetActive(true);

            });
        }

        /// <summary>
        /// Each Find assumes the row exists under the panel; a missing row throws.
        /// </summary>
        private void CheckRenderMode(GameObject inspector, bool is2dMode)
        {
            inspector.transform.Find("AnchorMin").gameObject.SetActive(is2dMode);
            inspector.transform.Find("AnchorMax").gameObject.SetActive(is2dMode);
            inspector.transform.Find("AnchorOffsetMin").gameObject.SetActive(is2dMode);
            inspector.transform.Find("AnchorOffetMax").gameObject.SetActive(is2dMode);
            inspector.transform.Find("Pivot").gameObject.SetActive(is2dMode);
            inspector.transform.Find("AnchorPosition2D").gameObject.SetActive(is2dMode);

            // The 3D anchor row is shown only in 3D mode, in place of the 2D rows.
            inspector.transform.Find("AnchorPosition3D").gameObject.SetActive(!is2dMode);
        }
    }
}
