/*
 * Extends ITransform with anchor, offset, pivot and size properties in the style of Unity's
 * RectTransform, plus settable callbacks for size and scale changes.
 */
using UnityEngine;
using System;

namespace Common._evbevelControl
{
    public interface IRectTransform : ITransform
    {
        /// <summary>
        /// This is a plain delegate property, not an event, so assigning it with = replaces any
        /// handler already stored.
        /// </summary>
        System.Action<GameObject, Vector2> SizeChangedEvent { get; set; }

        System.Action<Vector3> ScaleChangedEvent { get; set; }

        Vector2 AnchoredPosition { get; set; }

        Vector3 AnchoredPosition3D { get; set; }

        Vector2 AnchorMax { get; set; }

        Vector2 AnchorMin { get; set; }

        Vector2 OffsetMax { get; set; }

        Vector2 OffsetMin { get; set; }

        Vector2 Pivot { get; set; }

        Vector2 SizeDelta { get; set; }
    }
}
