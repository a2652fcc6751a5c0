/*
 * Applies the inspector's Anchors and Pivot values to this object's RectTransform through
 * RectTransformHelper, run from the component's context menu.
 */
using UnityEngine;

namespace Common.Common
{
    public class RectTransformTests : MonoBehaviour
    {
        public Vector4 Anchors = Vector4.one * 0.5f;
        public Vector2 Pivot = Vector2.one * 0.5f;

        [ContextMenu("SetAnchors")]
        public void SetAnchors()
        {
            var rt = GetComponent<RectTransform>();
            if (rt == null) return;

            // Anchors packs four values: x and y go to axes 0 and 1, and z and w go to the same
            // axes with the extra flag set.
            RectTransformHelper.SetAnchorSmart(rt, Anchors.x, 0);
            RectTransformHelper.SetAnchorSmart(rt, Anchors.y, 1);
            RectTransformHelper.SetAnchorSmart(rt, Anchors.z, 0, true);
            RectTransformHelper.SetAnchorSmart(rt, Anchors.w, 1, true);

        }
        [ContextMenu("SetPivot")]
        public void SetPivot()
        {
            var rt = GetComponent<RectTransform>();
            if (rt == null) return;

            RectTransformHelper.SetPivotSmart(rt, Pivot.x, 0);
            RectTransformHelper.SetPivotSmart(rt, Pivot.y, 1);

        }
    }
}
