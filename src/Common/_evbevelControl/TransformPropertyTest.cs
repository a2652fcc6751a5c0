/*
 * Logs each rotation, position and scale change that the assigned TransformPropertyDetector
 * raises.
 */
using UnityEngine;

namespace Common._evbevelControl
{
    public class TransformPropertyTest : MonoBehaviour
    {
        /// <summary>
        /// This must be assigned before Start runs.
        /// </summary>
        public TransformPropertyDetector Detector;
        void Start()
        {
            Detector.RotationChangedEvent += v => { Debug.Log($"RotationChanged:{v}"); };
            Detector.PositionChangedEvent += v => { Debug.Log($"PositionChanged:{v}"); };
            Detector.ScaleChangedEvent    += v => { Debug.Log($"ScaleChanged:{v}");    };
        }
    }
}
