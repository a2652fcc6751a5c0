/*
 * Declares pub/sub event types carrying a selected Control, a raycast-hit GameObject or a Message
 * popup. It also declares a MonoBehaviour base for objects that can be detached from a subject
 * GameObject.
 */
using System.Collections.Generic;
using Common._evbevelControl;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Tomato;
using UICommon.Inspector;
using Tomato.Events;

namespace UICommon.Editor
{
    public class HierarchyControlTreeSelectChangeEvent : PubSubEvent<Control>
    {

    }
    public class RaycastHitTargetWithoutStageEdtiorEvent : PubSubEvent<GameObject>
    {

    }

    public class NotifyMessagePopupEvent : PubSubEvent<Message>
    {

    }

    public class DeatchableMonobehaviour : MonoBehaviour
    {
        public bool IsDissociationFromTheSubject { get; set; } = false;
        public GameObject FromSubject { get; set; } = null;
        /// <summary>
        /// The base returns null, not an empty list, so callers must handle null.
        /// </summary>
        public virtual List<GameObject> GetDetachedControls()
        {
            return null;
        }
    }
}
