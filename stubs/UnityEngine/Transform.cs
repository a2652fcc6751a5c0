// Stand-in for the Unity engine, not the engine itself: Transform and RectTransform with the
// engine's rect geometry (anchors, pivot, sizeDelta, anchoredPosition, offsets). World space is not
// modelled: local values are kept on a change of parent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Vector3 m_LocalEulerAngles;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;

        public virtual Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }

        /// <summary>
        /// Angles are returned exactly as set, whereas Unity stores rotation as a quaternion and
        /// reads back angles normalised to 0 to 360, for example 270 for -90.
        /// </summary>
        public Vector3 localEulerAngles { get => m_LocalEulerAngles; set => m_LocalEulerAngles = value; }

        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Transform parent => _parent;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>
        /// worldPositionStays is ignored and local position, rotation and scale are kept either
        /// way, whereas Unity with true adjusts them so the world pose stays put.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool was = gameObject.live;
            Detach();
            _parent = parent;
            parent?.children.Add(this);
            if (was != gameObject.live) gameObject.PropagateActive(gameObject.live);
        }

        internal void Detach()
        {
            _parent?.children.Remove(this);
            _parent = null;
        }

        /// <summary>A path of child names separated by '/'; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            var current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public int GetSiblingIndex() => _parent != null
            ? _parent.children.IndexOf(this)
            : GameObject.Scene.Where(g => g.transform._parent == null).ToList().IndexOf(gameObject);

        public void SetSiblingIndex(int index)
        {
            // A root object's order is left as it is here, while Unity reorders root objects in
            // the scene.
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
        }

        /// <summary>AddComponent&lt;RectTransform&gt; swaps the plain Transform for a RectTransform in place.</summary>
        internal void ReplaceWith(Transform replacement)
        {
            replacement._parent = _parent;
            if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = replacement;
            foreach (var child in children)
            {
                child._parent = replacement;
                replacement.children.Add(child);
            }
            gameObject.SwapTransform(this, replacement);
            replacement.localPosition = m_LocalPosition;
            replacement.localEulerAngles = m_LocalEulerAngles;
            replacement.localScale = m_LocalScale;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        [SerializeField] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] private Vector2 m_AnchoredPosition;
        [SerializeField] private float m_Z;

        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }

        public Vector3 anchoredPosition3D
        {
            get => new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_Z);
            set
            {
                m_AnchoredPosition = value;
                m_Z = value.z;
            }
        }

        /// <summary>The pivot's place in the parent: the anchor reference point plus anchoredPosition.</summary>
        public override Vector3 localPosition
        {
            get
            {
                var reference = AnchorReference();
                return new Vector3(reference.x + m_AnchoredPosition.x, reference.y + m_AnchoredPosition.y, m_Z);
            }
            set
            {
                var reference = AnchorReference();
                m_AnchoredPosition = new Vector2(value.x - reference.x, value.y - reference.y);
                m_Z = value.z;
            }
        }

        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(ParentSize, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get => m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            set
            {
                var change = value - offsetMin;
                m_SizeDelta -= change;
                m_AnchoredPosition += Vector2.Scale(change, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            set
            {
                var change = value - offsetMax;
                m_SizeDelta += change;
                m_AnchoredPosition += Vector2.Scale(change, m_Pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var delta = m_SizeDelta;
            delta[i] = size - ParentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = delta;
        }

        private Vector2 ParentSize => parent is RectTransform p ? p.rect.size : Vector2.zero;

        private Vector2 AnchorReference()
        {
            if (!(parent is RectTransform p)) return Vector2.zero;
            var area = p.rect;
            var anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return new Vector2(area.x + anchor.x * area.width, area.y + anchor.y * area.height);
        }
    }
}
