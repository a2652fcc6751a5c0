/*
 * Wraps a component's Transform so an editor can read and write its local rotation, position and
 * scale and, when the transform is a RectTransform, its anchors, offsets, pivot and size. Every
 * setter goes through the inherited SetProperty. It compares the current value with the new one
 * and runs the change lambda only when they differ, so writing an equal value changes nothing and
 * raises no event. Anchor and pivot writes go to RectTransformHelper one axis at a time. Size and
 * scale changes are reported through SizeChangedEvent and ScaleChangedEvent, and a plain Transform
 * keeps its size in TextSizeDelta.
 */
using OwnBuilt.UI.Extension;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Common._evbevelControl.Components
{
    /// <summary>
    /// 组件界面显示效果
    /// </summary>
    public class ControlTransform : UIMonoBehaviour, IRectTransform, ITransform
    {
        /// <summary>
        /// Raised with the object and its rect size after SizeDelta or TextSizeDelta changes; for
        /// SizeDelta on a RectTransform that is rect width and height, not sizeDelta itself.
        /// </summary>
        public Action<GameObject, Vector2> SizeChangedEvent { get; set; }
        /// <summary>
        /// Raised only from the Scale setter, after localScale has been assigned, and only when the
        /// new scale differs from the old one.
        /// </summary>
        public Action<Vector3> ScaleChangedEvent { get; set; }

        public bool IsRectTransform
        {
            get
            {
                // False when the transform is a plain Transform, such as a 3D text object; the
                // rect-based members below, other than SizeDelta, then dereference null.
                return this.rectTransform != null;
            }
        }

        #region IRectTransform
        /// <summary>
        /// Cast again on every access, so it follows the current transform and is null for a plain
        /// Transform.
        /// </summary>
        private RectTransform rectTransform { get { return this.transform as RectTransform; } }
        public Vector3 Rotation
        {
            get
            {
                return this.transform.localEulerAngles;
            }

            set
            {
                // The value overload of SetProperty stores nothing; the transform itself holds the
                // value, so the lambda must assign it.
                SetProperty(this.Rotation, value,
                    (localEulerAngles) =>
                    {
                        this.transform.localEulerAngles = localEulerAngles;
                    });
            }
        }

        public Vector3 Position
        {
            get
            {
                return this.transform.localPosition;
            }
            set
            {
                SetProperty(this.Position, value, (localPosition) =>
                {
                    this.transform.localPosition = localPosition;
                });
            }
        }

        public Vector3 Scale
        {
            get
            {
                return this.transform.localScale;
            }
            set
            {
                SetProperty(this.Scale, value, (localScale) =>
                {
                    this.transform.localScale = localScale;
                    // Listeners therefore read the already-applied scale if they query the
                    // transform.
                    ScaleChangedEvent?.Invoke(localScale);

                });
            }
        }
        public Vector2 AnchoredPosition
        {
            get
            {
                return rectTransform.anchoredPosition;
            }

            set
            {
                SetProperty(this.AnchoredPosition, value, (anchoredPosition) =>
                {
                    this.rectTransform.anchoredPosition = anchoredPosition;
                });
            }
        }
        public Vector3 AnchoredPosition3D
        {
            get
            {
                return this.rectTransform.anchoredPosition3D;
            }
            set
            {
                SetProperty(this.AnchoredPosition3D, value, (anchoredPosition3D) =>
                {
                    this.rectTransform.anchoredPosition3D = anchoredPosition3D;
                });
            }
        }

        public Vector2 AnchorMax
        {
            get
            {
                return rectTransform.anchorMax;
            }

            set
            {
                SetProperty(this.AnchorMax, value, (anchorMax) =>
                {
                    // Each axis is passed separately, with index 0 for x and 1 for y; the true
                    // flag here and the false flag in AnchorMin are the only difference between
                    // the two setters.
                    RectTransformHelper.SetAnchorSmart(rectTransform, anchorMax.x, 0, true);
                    RectTransformHelper.SetAnchorSmart(rectTransform, anchorMax.y, 1, true);
                });
            }
        }

        public Vector2 AnchorMin
        {
            get
            {
                return rectTransform.anchorMin;
            }

            set
            {
                SetProperty(this.AnchorMin, value, (anchorMin) =>
                {
                    RectTransformHelper.SetAnchorSmart(rectTransform, anchorMin.x, 0, false);
                    RectTransformHelper.SetAnchorSmart(rectTransform, anchorMin.y, 1, false);
                });
            }
        }
        public Vector2 OffsetMax
        {
            get
            {
                return rectTransform.offsetMax;
            }

            set
            {
                // Compares against rectTransform.offsetMax directly, which is the same value the
                // getter returns.
                SetProperty(this.rectTransform.offsetMax, value, (offsetMax) =>
                {
                    this.rectTransform.offsetMax = offsetMax;
                });
            }
        }

        public Vector2 OffsetMin
        {
            get
            {
                return rectTransform.offsetMin;
            }

            set
            {
                SetProperty(this.OffsetMin, value, (offsetMin) =>
                {
                    this.rectTransform.offsetMin = offsetMin;
                });
            }
        }
        public Vector2 Pivot
        {
            get
            {
                return rectTransform.pivot;
            }

            set
            {
                SetProperty(this.Pivot, value, (pivot) =>
                {
                    // Pivot is set one axis at a time through the helper, with the same 0 and 1
                    // axis indices as the anchors.
                    RectTransformHelper.SetPivotSmart(rectTransform, pivot.x, 0);
                    RectTransformHelper.SetPivotSmart(rectTransform, pivot.y, 1);
                });
            }
        }
        public Vector2 SizeDelta
        {
            get
            {
                // Without a RectTransform the stored TextSizeDelta stands in for the size, and the
                // setter below stores it there.
                return this.rectTransform == null ? TextSizeDelta : rectTransform.sizeDelta;
            }
            set
            {
                if (this.rectTransform == null)
                {
                    // Routes to TextSizeDelta, whose own setter raises SizeChangedEvent with the
                    // stored size.
                    this.TextSizeDelta = value;
                    return;
                }
                SetProperty(this.SizeDelta, value, (sizeDelta) =>
                {
                    this.rectTransform.sizeDelta = sizeDelta;
                    // Rect size can differ from sizeDelta when the anchors are apart. For example,
                    // anchors 0 and 1 on a parent 200 wide with sizeDelta.x of -20 report a width
                    // of 180.
                    this.SizeChangedEvent?.Invoke(gameObject, new Vector2(rectTransform.rect.width, rectTransform.rect.height));
                });
            }
        }
        private Vector2 _textSizeDelta;
        public Vector2 TextSizeDelta
        {
            get
            {
                return this._textSizeDelta;
            }
            set
            {
                // The ref overload runs SetTextSizeDelta before it stores the field.
                // SizeChangedEvent handlers that read TextSizeDelta therefore still see the old
                // size, while the argument carries the new one.
                SetProperty(ref this._textSizeDelta, value, this.SetTextSizeDelta);
            }
        }

        private void SetTextSizeDelta(Vector2 sizeDelta)
        {
            this.SizeChangedEvent?.Invoke(gameObject, sizeDelta);
        }
        #endregion

        protected override void OnAwake()
        {
            base.OnAwake();
        }
    }
}
