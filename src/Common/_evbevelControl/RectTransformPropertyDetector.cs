/*
 * Watches a RectTransform each frame and raises a separate C# event for each layout value that
 * changed since the previous frame. Detect, run from LateUpdate, copies the pivot, anchors,
 * offsets, size delta and anchored positions into write-only properties. Each setter stores its
 * value through SetPropertyUtility and fires its event only when the value differs. Within a frame
 * the events fire in that order. The RectTransform is taken from Target whenever Target is set.
 */
using System;
using UnityEngine;

namespace Common._evbevelControl
{
    public class RectTransformPropertyDetector: TransformPropertyDetector
    {

        /// <summary>
        /// Public field, overwritten on every Target change.
        /// </summary>
        public RectTransform TargetRectTransform;

        public event Action<Vector2> AnchorMaxChangedEvent;
        public event Action<Vector2> AnchorMinChangedEvent;
        public event Action<Vector2> OffsetMaxChangedEvent;
        public event Action<Vector2> OffsetMinChangedEvent;
        public event Action<Vector2> PivotChangedEvent;
        public event Action<Vector2> SizeDeltaChangedEvent;
        public event Action<Vector2> AnchoredPositionChangedEvent;
        public event Action<Vector3> AnchoredPosition3DChangedEvent;

        #region 变量

        /// <summary>
        /// Cached values start at zero, so on the first Detect every non-zero reading fires its
        /// event once; for example, a pivot of (0.5, 0.5) fires PivotChangedEvent, while a zero
        /// offset does not.
        /// </summary>
        private Vector2 _anchorMax;
        private Vector2 _anchorMin;

        private Vector2 _offsetMax;
        private Vector2 _offsetMin;

        private Vector2 _pivot;

        private Vector2 _sizeDelta;

        private Vector2 _anchoredPosition;
        private Vector3 _anchoredPosition3D;

        #endregion

        #region 属性

        /// <summary>
        /// Write-only: the setter is the change check, and subscribers receive the new value. A
        /// null event, meaning no subscribers, is skipped.
        /// </summary>
        private Vector2 AnchorMax
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _anchorMax, value))
                {
                    if (AnchorMaxChangedEvent != null)
                        AnchorMaxChangedEvent(value);
                }
            }
        }
        private Vector2 AnchorMin
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _anchorMin, value))
                {
                    if (AnchorMinChangedEvent != null)
                        AnchorMinChangedEvent(value);
                }
            }
        }

        public Vector2 OffsetMax
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _offsetMax, value))
                    if (OffsetMaxChangedEvent != null)
                        OffsetMaxChangedEvent(value);
            }
        }

        public Vector2 OffsetMin
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _offsetMin, value))
                    if (OffsetMinChangedEvent != null)
                        OffsetMinChangedEvent(value);
            }
        }

        public Vector2 Pivot
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _pivot, value))
                    if (PivotChangedEvent != null)
                        PivotChangedEvent(value);
            }
        }

        public Vector2 SizeDelta
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _sizeDelta, value))
                    if (SizeDeltaChangedEvent != null)
                        SizeDeltaChangedEvent(value);
            }
        }

        public Vector2 AnchoredPosition
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _anchoredPosition, value))
                    if (AnchoredPositionChangedEvent != null)
                        AnchoredPositionChangedEvent(value);

            }
        }

        public Vector3 AnchoredPosition3D
        {
            set
            {
                if (SetPropertyUtility.SetProperty(ref _anchoredPosition3D, value))
                    if (AnchoredPosition3DChangedEvent != null)
                        AnchoredPosition3DChangedEvent(value);

            }
        }

        #endregion

        protected override void TargetChanged()
        {
            base.TargetChanged();
            // Null when the target has no RectTransform, which makes Detect do nothing.
            TargetRectTransform = Target.GetComponent<RectTransform>();
        }

        protected override void OnAwake()
        {
            base.OnAwake();

        }

        protected override void Detect()
        {
            // Base detection runs before any RectTransform event in the frame.
            base.Detect();
            if (TargetRectTransform == null) return;
            // Offsets, size delta and anchored position derive from anchors and pivot, so one
            // layout change can raise several events in the same frame.
            Pivot = TargetRectTransform.pivot;
            AnchorMax = TargetRectTransform.anchorMax;
            AnchorMin = TargetRectTransform.anchorMin;
            OffsetMax = TargetRectTransform.offsetMax;
            OffsetMin = TargetRectTransform.offsetMin;
            SizeDelta = TargetRectTransform.sizeDelta;
            AnchoredPosition = TargetRectTransform.anchoredPosition;
            AnchoredPosition3D = TargetRectTransform.anchoredPosition3D;
        }
    }
}
