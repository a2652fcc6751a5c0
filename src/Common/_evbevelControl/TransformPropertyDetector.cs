/*
 * Watches a Transform's local rotation, position and scale and raises one event per property whose
 * value changes. Each Detect call reads the three local values into setters that pass through
 * SetPropertyUtility.SetProperty, and an event fires only when that call returns true.
 * TargetChanged points TargetTransform at the current Target's transform.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Common._evbevelControl
{
    public class TransformPropertyDetector : PropertyDetector
    {
        public Transform TargetTransform;

        public event Action<Vector3> RotationChangedEvent;
        public event Action<Vector3> PositionChangedEvent;
        public event Action<Vector3> ScaleChangedEvent;
        
        /// <summary>
        /// This cache starts at Vector3.zero, so the events raised on the first Detect depend on
        /// how the target's values compare with zero.
        /// </summary>
        Vector3 _rotation;
        Vector3 Rotation
        {
            set
            {
                if(SetPropertyUtility.SetProperty(ref _rotation, value))
                    RotationChangedEvent?.Invoke(value);
            }
        }
        
        Vector3 _position;
        Vector3 Position
        {
            set
            {
                if(SetPropertyUtility.SetProperty(ref _position, value))
                    PositionChangedEvent?.Invoke(value);
            }
        }
        
        Vector3 _scale;
        Vector3 Scale
        {
            set
            {
                if(SetPropertyUtility.SetProperty(ref _scale, value))
                    ScaleChangedEvent?.Invoke(value);
            }
        }

        protected override void TargetChanged()
        {
            base.TargetChanged();
            // This overwrites any TargetTransform assigned in the Inspector.
            TargetTransform = Target.transform;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
        }
        protected override void Detect()
        {
            base.Detect();
            // With no transform the caches keep their last values and nothing fires.
            if(TargetTransform == null)
                return;
            // Unity rebuilds Euler angles from the stored rotation, so a rotation set to -90 on an
            // axis can read back as 270, and that is the value the event reports.
            Rotation = TargetTransform.localEulerAngles;
            Position = TargetTransform.localPosition;
            Scale    = TargetTransform.localScale;
        }
    }
}
