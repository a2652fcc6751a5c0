/*
 * Keeps a panel of text fields in step with a ControlTransform in both directions. Bind stores the
 * target, and UpdateText copies its values into the fields: position, rotation, size, scale and
 * text size, plus anchors, offsets, pivot and anchored positions for rect transforms. Each
 * keystroke in a field re-parses that field's whole axis group and writes the vector back to the
 * target, and finishing an edit reloads every field from the target. While enabled, the component
 * also listens on the event aggregator. Attribute updates for the bound object refresh position,
 * rotation and scale, and any control size change refreshes the panel one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autofac;
using Common.Events;
using Tomato.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Common._evbevelControl.Components {
    public class RectTransformInspector : MonoBehaviour {
        /// <summary>
        /// Scene-assigned fields, grouped by axis. Start adds listeners to each of them in turn, so
        /// an unassigned field makes Start throw, and the groups after it are never wired.
        /// </summary>
        public InputField PositionX;
        public InputField PositionY;
        public InputField PositionZ;
        public InputField RotationX;
        public InputField RotationY;
        public InputField RotationZ;
        public InputField ScaleX;
        public InputField ScaleY;
        public InputField ScaleZ;
        public InputField SizeX;
        public InputField SizeY;
        public InputField AnchorMinX;
        public InputField AnchorMinY;
        public InputField AnchorMaxX;
        public InputField AnchorMaxY;
        public InputField AnchorOffsetMinX;
        public InputField AnchorOffsetMinY;
        public InputField AnchorOffsetMaxX;
        public InputField AnchorOffsetMaxY;
        public InputField PivotX;
        public InputField PivotY;
        public InputField AnchorPosition2dX;
        public InputField AnchorPosition2dY;
        public InputField AnchorPosition3dX;
        public InputField AnchorPosition3dY;
        public InputField AnchorPosition3dZ;
        public InputField TextSizeX;
        public InputField TextSizeY;
        /// <summary>
        /// The bound target, which stays null until Bind runs. UpdateText, every change handler and
        /// SetLayout dereference it, so Bind must come before any field edit or incoming event.
        /// </summary>
        private ControlTransform _rectTransform;
        /// <summary>
        /// 锚点快捷定位按钮
        /// </summary>
        public Button BtnAnchorPresets;

        /// <summary>
        /// These listeners are added once for the component's lifetime and are not removed on
        /// disable, unlike the aggregator subscriptions. Each axis group shares one value handler,
        /// because the handler ignores its argument and reads every field of its group. All fields
        /// share OnEndEdit.
        /// </summary>
        private void Start() {
            PositionX.onValueChanged.AddListener(OnPositionChanged);
            PositionY.onValueChanged.AddListener(OnPositionChanged);
            PositionZ.onValueChanged.AddListener(OnPositionChanged);
            PositionX.onEndEdit.AddListener(OnEndEdit);
            PositionY.onEndEdit.AddListener(OnEndEdit);
            PositionZ.onEndEdit.AddListener(OnEndEdit);

            RotationX.onValueChanged.AddListener(OnRotationChanged);
            RotationY.onValueChanged.AddListener(OnRotationChanged);
            RotationZ.onValueChanged.AddListener(OnRotationChanged);
            RotationX.onEndEdit.AddListener(OnEndEdit);
            RotationY.onEndEdit.AddListener(OnEndEdit);
            RotationZ.onEndEdit.AddListener(OnEndEdit);

            ScaleX.onValueChanged.AddListener(OnScaleChanged);
            ScaleY.onValueChanged.AddListener(OnScaleChanged);
            ScaleZ.onValueChanged.AddListener(OnScaleChanged);
            ScaleX.onEndEdit.AddListener(OnEndEdit);
            ScaleY.onEndEdit.AddListener(OnEndEdit);
            ScaleZ.onEndEdit.AddListener(OnEndEdit);

            SizeX.onValueChanged.AddListener(OnSizeChanged);
            SizeY.onValueChanged.AddListener(OnSizeChanged);
            SizeX.onEndEdit.AddListener(OnEndEdit);
            SizeY.onEndEdit.AddListener(OnEndEdit);

            AnchorMinX.onValueChanged.AddListener(OnAnchorMinChanged);
            AnchorMinY.onValueChanged.AddListener(OnAnchorMinChanged);
            AnchorMaxX.onValueChanged.AddListener(OnAnchorMaxChanged);
            AnchorMaxY.onValueChanged.AddListener(OnAnchorMaxChanged);

            AnchorMinX.onEndEdit.AddListener(OnEndEdit);
            AnchorMinY.onEndEdit.AddListener(OnEndEdit);
            AnchorMaxX.onEndEdit.AddListener(OnEndEdit);
            AnchorMaxY.onEndEdit.AddListener(OnEndEdit);

            AnchorOffsetMinX.onValueChanged.AddListener(OnOffsetMinChanged);
            AnchorOffsetMinY.onValueChanged.AddListener(OnOffsetMinChanged);
            AnchorOffsetMaxX.onValueChanged.AddListener(OnOffsetMaxChanged);
            AnchorOffsetMaxY.onValueChanged.AddListener(OnOffsetMaxChanged);
            AnchorOffsetMinX.onEndEdit.AddListener(OnEndEdit);
            AnchorOffsetMinY.onEndEdit.AddListener(OnEndEdit);
            AnchorOffsetMaxX.onEndEdit.AddListener(OnEndEdit);
            AnchorOffsetMaxY.onEndEdit.AddListener(OnEndEdit);

            PivotX.onValueChanged.AddListener(OnPivotChanged);
            PivotY.onValueChanged.AddListener(OnPivotChanged);
            PivotX.onEndEdit.AddListener(OnEndEdit);
            PivotY.onEndEdit.AddListener(OnEndEdit);

            AnchorPosition2dX.onValueChanged.AddListener(OnAnchorPosition2DChanged);
            AnchorPosition2dY.onValueChanged.AddListener(OnAnchorPosition2DChanged);
            AnchorPosition2dX.onEndEdit.AddListener(OnEndEdit);
            AnchorPosition2dY.onEndEdit.AddListener(OnEndEdit);

            AnchorPosition3dX.onValueChanged.AddListener(OnAnchorPosition3DChanged);
            AnchorPosition3dY.onValueChanged.AddListener(OnAnchorPosition3DChanged);
            AnchorPosition3dZ.onValueChanged.AddListener(OnAnchorPosition3DChanged);
            AnchorPosition3dX.onEndEdit.AddListener(OnEndEdit);
            AnchorPosition3dY.onEndEdit.AddListener(OnEndEdit);
            AnchorPosition3dZ.onEndEdit.AddListener(OnEndEdit);

            // Text size is wired like the other groups, but it feeds TextSizeDelta, which is a
            // separate value from SizeDelta.
            TextSizeX.onValueChanged.AddListener(this.OnTextSizeChanged);
            TextSizeY.onValueChanged.AddListener(this.OnTextSizeChanged);
            TextSizeX.onEndEdit.AddListener(this.OnEndEdit);
            TextSizeY.onEndEdit.AddListener(this.OnEndEdit);
        }

        private void OnEnable() {
            // Subscribed here and removed in OnDisable with the same method groups, so a disabled
            // inspector receives neither event. The aggregator is resolved from the container on
            // every call.
            DependencyInjection.Container.Resolve<IEventAggregator>()
                .GetEvent<EditorAttributeUpdateEvent>()
                .Subscribe(SetLayout);
            DependencyInjection.Container.Resolve<IEventAggregator>()
                .GetEvent<ControlSizeChangeEvent>()
                .Subscribe(this.OnControlSizeChangeEvent);
        }

        private void OnDisable() {
            DependencyInjection.Container.Resolve<IEventAggregator>()
                .GetEvent<EditorAttributeUpdateEvent>()
                .Unsubscribe(SetLayout);
            DependencyInjection.Container
                .Resolve<IEventAggregator>()
                .GetEvent<ControlSizeChangeEvent>()
                .Unsubscribe(this.OnControlSizeChangeEvent);
        }

        /// <summary>
        /// The control passed in is not checked, so a size change on any control refreshes this
        /// panel from the bound target.
        /// </summary>
        private void OnControlSizeChangeEvent(IControl obj) {
            this.StartCoroutine(this.WaitToRefreshRectTransform());
        }

        /// <summary>
        /// Waits one frame before reading, so the fields are filled from the target after the frame
        /// in which the size change was raised. Each event starts its own coroutine, so several
        /// events in one frame give several refreshes in the next.
        /// </summary>
        private IEnumerator WaitToRefreshRectTransform() {
            yield return null;
            UpdateText();
        }

        private void OnDestroy() {
            
        }

        private void SetLayout(EditorAttributeUdpateParamer paramer) {
            // Only updates for the bound object's GameObject are applied, and all others are
            // ignored. Size, anchors and the remaining fields keep their text, since only
            // position, rotation and scale are refreshed here.
            if (this._rectTransform.gameObject != paramer.Target) return;
            this.SetPosition(paramer.Position);
            this.SetRotation(paramer.Rotation);
            this.SetScale(paramer.Scale);
        }

        private void SetPosition(Vector3 position) {
            // Numbers are written with the invariant culture so that StringToFloat, which parses
            // with the same culture, reads back the same value under any system locale. A locale
            // that writes a comma as the decimal separator would otherwise not round-trip.
            PositionX.text = position.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            PositionY.text = position.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
            PositionZ.text = position.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetRotation(Vector3 rotation) {
            RotationX.text = rotation.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            RotationY.text = rotation.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
            RotationZ.text = rotation.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetDeltaSize(Vector2 size) {
            SizeX.text = size.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            SizeY.text = size.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetAnchorMin(Vector2 anchorMin) {
            AnchorMinX.text = anchorMin.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            AnchorMinY.text = anchorMin.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetAnchorMax(Vector2 anchorMax) {
            AnchorMaxX.text = anchorMax.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            AnchorMaxY.text = anchorMax.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetAnchorOffsetMin(Vector2 offsetMin) {
            AnchorOffsetMinX.text = offsetMin.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            AnchorOffsetMinY.text = offsetMin.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetAnchorOffsetMax(Vector2 offsetMax) {
            AnchorOffsetMaxX.text = offsetMax.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            AnchorOffsetMaxY.text = offsetMax.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetPivot(Vector2 pivot) {
            PivotX.text = pivot.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            PivotY.text = pivot.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetAnchorPosition2D(Vector2 anchor2D) {
            AnchorPosition2dX.text = anchor2D.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            AnchorPosition2dY.text = anchor2D.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetAnchorPosition3D(Vector3 anchor3D) {
            AnchorPosition3dX.text = anchor3D.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            AnchorPosition3dY.text = anchor3D.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
            AnchorPosition3dZ.text = anchor3D.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetScale(Vector3 scale) {
            ScaleX.text = scale.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            ScaleY.text = scale.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
            ScaleZ.text = scale.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetTextDeltaSize(Vector2 size) {
            TextSizeX.text = size.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            TextSizeY.text = size.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// 绑定对象
        /// </summary>
        public void Bind(ControlTransform rt) {
            // Switching targets fills every field from the new target at once.
            _rectTransform = rt;
            UpdateText();
        }

        /// <summary>
        /// 更新面板
        /// </summary>
        public void UpdateText() {
            // Assigning InputField.text raises onValueChanged whenever the text actually changes.
            // So each write here also runs that group's handler, which writes the parsed field
            // text back into the target. Writing X first applies the new X together with the Y and
            // Z still shown from before, until Y and Z are written too.
            SetPosition(_rectTransform.Position);
            SetRotation(_rectTransform.Rotation);
            SetDeltaSize(_rectTransform.SizeDelta);
            SetScale(_rectTransform.Scale);
            // Anchor, offset, pivot and anchored-position fields are only filled for rect
            // transforms. For other targets they keep whatever text they showed last.
            if (_rectTransform.IsRectTransform) {
                this.SetAnchorMin(_rectTransform.AnchorMin);
                this.SetAnchorMax(_rectTransform.AnchorMax);
                this.SetAnchorOffsetMax(_rectTransform.OffsetMax);
                this.SetAnchorOffsetMin(_rectTransform.OffsetMin);
                this.SetPivot(_rectTransform.Pivot);
                this.SetAnchorPosition2D(_rectTransform.AnchoredPosition);
                this.SetAnchorPosition3D(_rectTransform.AnchoredPosition3D);
            }

            // Text size is filled for every target, whether it is a rect transform or not.
            this.SetTextDeltaSize(_rectTransform.TextSizeDelta);
        }

        private void OnPositionChanged(string value) {
            // The passed value is ignored, and all three fields are re-read, so editing one axis
            // re-applies the whole group. Example: X "12", Y "" and Z "3" give (12, 0, 3), because
            // empty text parses as 0.
            var posx = StringToFloat(PositionX.text);
            var posy = StringToFloat(PositionY.text);
            var posz = StringToFloat(PositionZ.text);
            _rectTransform.Position = new Vector3(posx, posy, posz);
        }

        private void OnRotationChanged(string value) {
            var rotationx = StringToFloat(RotationX.text);
            var rotationy = StringToFloat(RotationY.text);
            var rotationz = StringToFloat(RotationZ.text);
            _rectTransform.Rotation = new Vector3(rotationx, rotationy, rotationz);
        }

        /// <summary>
        /// An emptied scale field parses as 0, so its axis is scaled to zero until a number is
        /// typed.
        /// </summary>
        private void OnScaleChanged(string value) {
            var scalex = StringToFloat(ScaleX.text);
            var scaley = StringToFloat(ScaleY.text);
            var scalez = StringToFloat(ScaleZ.text);
            _rectTransform.Scale = new Vector3(scalex, scaley, scalez);
        }

        private void OnSizeChanged(string value) {
            var sizex = StringToFloat(SizeX.text);
            var sizey = StringToFloat(SizeY.text);
            _rectTransform.SizeDelta = new Vector2(sizex, sizey);
        }

        private void OnAnchorMinChanged(string value) {
            var x = StringToFloat(AnchorMinX.text);
            var y = StringToFloat(AnchorMinY.text);
            _rectTransform.AnchorMin = new Vector2(x, y);
        }

        private void OnAnchorMaxChanged(string value) {
            var x = StringToFloat(AnchorMaxX.text);
            var y = StringToFloat(AnchorMaxY.text);
            _rectTransform.AnchorMax = new Vector2(x, y);
        }

        private void OnOffsetMinChanged(string value) {
            var x = StringToFloat(AnchorOffsetMinX.text);
            var y = StringToFloat(AnchorOffsetMinY.text);
            _rectTransform.OffsetMin = new Vector2(x, y);
        }

        private void OnOffsetMaxChanged(string value) {
            var x = StringToFloat(AnchorOffsetMaxX.text);
            var y = StringToFloat(AnchorOffsetMaxY.text);
            _rectTransform.OffsetMax = new Vector2(x, y);
        }

        private void OnPivotChanged(string value) {
            var x = StringToFloat(PivotX.text);
            var y = StringToFloat(PivotY.text);
            _rectTransform.Pivot = new Vector2(x, y);
        }

        private void OnAnchorPosition2DChanged(string value) {
            var x = StringToFloat(AnchorPosition2dX.text);
            var y = StringToFloat(AnchorPosition2dY.text);
            _rectTransform.AnchoredPosition = new Vector2(x, y);
        }

        /// <summary>
        /// The 2D and 3D anchored-position groups write to separate properties. The other group's
        /// fields are not refreshed until OnEndEdit reloads the panel.
        /// </summary>
        private void OnAnchorPosition3DChanged(string value) {
            var x = StringToFloat(AnchorPosition3dX.text);
            var y = StringToFloat(AnchorPosition3dY.text);
            var z = StringToFloat(AnchorPosition3dZ.text);
            _rectTransform.AnchoredPosition3D = new Vector3(x, y, z);
        }

        private void OnTextSizeChanged(string value) {
            var sizex = StringToFloat(TextSizeX.text);
            var sizey = StringToFloat(TextSizeY.text);
            _rectTransform.TextSizeDelta = new Vector2(sizex, sizey);
        }

        /// <summary>
        /// Reloads every field from the target once an edit ends, so the text shows what the target
        /// now reports. For example, a field left as "-" wrote 0 through its handler and then shows
        /// the target's value.
        /// </summary>
        private void OnEndEdit(string value) {
            UpdateText();
        }

        /// <summary>
        /// Empty, partial or invalid text such as "-" or "1e" becomes 0, so the element jumps to 0
        /// while a number is still being typed. Parsing uses the invariant culture the fields are
        /// written in.
        /// </summary>
        private static float StringToFloat(string text) {
            float pos;
            try {
                pos = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            } catch(Exception) {
                // Catching Exception covers null text (ArgumentNullException) as well as text that
                // is not a number (FormatException).
                pos = 0f;
            }

            return pos;
        }
    }
}
