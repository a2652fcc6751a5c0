/*
 * At Awake, wires each preset button found under this object to apply a fixed pair of anchors to
 * the current target. The button's name picks a vertical and a horizontal span. SetAnchorSmart
 * moves each anchor while keeping the rect's edges, and then two events report the change and the
 * chosen preset. Until UpdateRectTransform is given a RectTransform, clicks do nothing.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace OwnBuilt.UI.Extension
{
    /// <summary>
    /// The anchor presets popup. Each preset button is named after its anchors, vertical then
    /// horizontal (e.g. "TopLeft", "MiddleStretch", "StretchStretch"); a click applies them to the
    /// element given by UpdateRectTransform, which stays in place.
    /// </summary>
    public class RectTransformSetterBehavior : MonoBehaviour
    {
        /// <summary>
        /// The pattern is anchored at both ends, so a name with any extra text gets no listener.
        /// </summary>
        private static readonly Regex PresetName = new Regex("^(Top|Middle|Bottom|Stretch)(Left|Center|Right|Stretch)$");

        /// <summary>
        /// Each entry is one axis's (anchor min, anchor max) pair.
        /// </summary>
        private static readonly Dictionary<string, Vector2> Spans = new Dictionary<string, Vector2>
        {
            { "Left", new Vector2(0f, 0f) },
            { "Center", new Vector2(0.5f, 0.5f) },
            { "Right", new Vector2(1f, 1f) },
            { "Bottom", new Vector2(0f, 0f) },
            { "Middle", new Vector2(0.5f, 0.5f) },
            { "Top", new Vector2(1f, 1f) },
            { "Stretch", new Vector2(0f, 1f) },
        };

        private RectTransform _target;

        public UnityEvent OnRectTransformValueChanged { get; } = new UnityEvent();

        public LayoutStyleChangedEvent OnLayoutStyleChanged { get; } = new LayoutStyleChangedEvent();

        public void UpdateRectTransform(Transform target)
        {
            _target = target as RectTransform;
        }

        private void Awake()
        {
            foreach (var button in GetComponentsInChildren<Button>(true))
            {
                var match = PresetName.Match(button.name);
                if (!match.Success) continue;
                var vertical = Spans[match.Groups[1].Value];
                var horizontal = Spans[match.Groups[2].Value];
                var preset = button;
                // For "MiddleStretch": Middle gives y from 0.5 to 0.5 and Stretch gives x from 0
                // to 1, so anchorMin is (0, 0.5) and anchorMax is (1, 0.5).
                button.onClick.AddListener(() => Apply(preset, new Vector2(horizontal.x, vertical.x), new Vector2(horizontal.y, vertical.y)));
            }
        }

        private void Apply(Button preset, Vector2 anchorMin, Vector2 anchorMax)
        {
            if (_target == null) return;
            // Each call reads the current edges before changing one anchor, so the rect stays in
            // place after all four calls.
            _target.SetAnchorSmart(anchorMin.x, 0);
            _target.SetAnchorSmart(anchorMin.y, 1);
            _target.SetAnchorSmart(anchorMax.x, 0, true);
            _target.SetAnchorSmart(anchorMax.y, 1, true);
            OnRectTransformValueChanged.Invoke();
            var image = preset.GetComponent<Image>();
            OnLayoutStyleChanged.Invoke(image != null ? image.sprite : null, preset.name);
        }

        public class LayoutStyleChangedEvent : UnityEvent<Sprite, string>
        {
        }
    }
}
