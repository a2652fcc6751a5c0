/*
 * Logs the eleven change events of the assigned RectTransformPropertyDetector, registering one
 * handler per event in Start so that each reported value reaches the console, prefixed with the
 * event's name.
 */
using UnityEngine;

namespace Common._evbevelControl
{
    public class RectTransformPropertyTest : MonoBehaviour
    {
        /// <summary>
        /// This must be assigned, for example in the Inspector, before Start runs; if it is null,
        /// the first subscription throws and no handlers are added.
        /// </summary>
        public RectTransformPropertyDetector Detector;
        void Start()
        {
            // Each lambda formats the payload with string interpolation, so the log shows the
            // value's ToString form.
            Detector.RotationChangedEvent   += v => { Debug.Log($"RotationChanged:{v}"); };
            Detector.PositionChangedEvent   += v => { Debug.Log($"PositionChanged:{v}"); };
            Detector.ScaleChangedEvent      += v => { Debug.Log($"ScaleChanged:{v}");    };
            Detector.AnchorMaxChangedEvent  += v => { Debug.Log($"AnchorMaxChanged:{v}");   };
            Detector.AnchorMinChangedEvent  += v => { Debug.Log($"AnchorMinChanged:{v}");   };
            Detector.OffsetMaxChangedEvent  += v => { Debug.Log($"OffsetMaxChanged:{v}");   };
            Detector.OffsetMinChangedEvent  += v => { Debug.Log($"OffsetMinChanged:{v}");   };
            Detector.PivotChangedEvent      += v => { Debug.Log($"PivotChanged:{v}");   };
            Detector.SizeDeltaChangedEvent  += v => { Debug.Log($"SizeDeltaChanged:{v}");   };
            Detector.AnchoredPositionChangedEvent   += v => { Debug.Log($"AnchoredPositionChanged:{v}");   };
            Detector.AnchoredPosition3DChangedEvent += v => { Debug.Log($"AnchoredPosition3DChanged:{v}"); };
        }
    }
}
