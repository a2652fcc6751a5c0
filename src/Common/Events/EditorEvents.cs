using Common._evbevelControl;
using Tomato.Events;
using UnityEngine;

namespace Common.Events
{
    /// <summary>
    /// An element's position, rotation and scale were changed in the editor.
    /// </summary>
    public class EditorAttributeUpdateEvent : PubSubEvent<EditorAttributeUdpateParamer>
    {
    }

    public class EditorAttributeUdpateParamer
    {
        public GameObject Target { get; set; }

        public Vector3 Position { get; set; }

        public Vector3 Rotation { get; set; }

        public Vector3 Scale { get; set; }
    }

    public class ControlSizeChangeEvent : PubSubEvent<IControl>
    {
    }

    public class ControlPivotChangedEvent : PubSubEvent<RectTransform>
    {
    }
}
