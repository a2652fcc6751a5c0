using UnityEngine;

namespace Common
{
    /// <summary>
    /// Anchor and pivot changes that leave the element's rect where it is in its parent.
    /// </summary>
    public static class RectTransformHelper
    {
        /// <summary>
        /// Sets anchorMin (or anchorMax) on axis 0 (x) or 1 (y) and moves the offsets so the rect's
        /// edges stay put.
        /// </summary>
        public static void SetAnchorSmart(this RectTransform rt, float value, int axis, bool isMax = false)
        {
            var parentSize = rt.parent is RectTransform parent ? parent.rect.size[axis] : 0f;
            float lower = rt.anchorMin[axis] * parentSize + rt.offsetMin[axis];
            float upper = rt.anchorMax[axis] * parentSize + rt.offsetMax[axis];

            var anchor = isMax ? rt.anchorMax : rt.anchorMin;
            anchor[axis] = value;
            if (isMax) rt.anchorMax = anchor;
            else rt.anchorMin = anchor;

            var offsetMin = rt.offsetMin;
            offsetMin[axis] = lower - rt.anchorMin[axis] * parentSize;
            rt.offsetMin = offsetMin;
            var offsetMax = rt.offsetMax;
            offsetMax[axis] = upper - rt.anchorMax[axis] * parentSize;
            rt.offsetMax = offsetMax;
        }

        public static void SetPivotSmart(this RectTransform rt, float value, int axis)
        {
            var pivot = rt.pivot;
            pivot[axis] = value;
            rt.SetPivotSmart(pivot);
        }

        /// <summary>
        /// The offsets (the rect's edges against its anchors) are kept, so only the pivot point moves.
        /// </summary>
        public static void SetPivotSmart(this RectTransform rt, Vector2 pivot)
        {
            Vector2 offsetMin = rt.offsetMin, offsetMax = rt.offsetMax;
            rt.pivot = pivot;
            rt.offsetMin = offsetMin;
            rt.offsetMax = offsetMax;
        }
    }
}
