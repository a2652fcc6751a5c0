/*
 * Turns pointer and selection callbacks from the Unity event system into public UnityEvents, so
 * code can react to presses, hovers and selection on a UI object without implementing the handler
 * interfaces itself. Each interface method is implemented explicitly and only raises the matching
 * event. The four pointer callbacks also store their PointerEventData for later reads, but only
 * pointer down passes that data to its listeners. All listeners are removed when the object is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Common.Common
{
    public class ObjectStatus : MonoBehaviour
            , IPointerDownHandler
            , IEventSystemHandler
            , IPointerUpHandler
            , IPointerEnterHandler
            , IPointerExitHandler
            , ISelectHandler
            , IDeselectHandler
    {
        /// <summary>
        /// Holds the event data from the latest pointer down, up, enter or exit. Select and
        /// deselect leave it untouched, and it is null before the first pointer callback.
        /// </summary>
        private PointerEventData _pointerEventData;
        public PointerEventData PointerEventData
        {
            get
            {
                return this._pointerEventData;
            }
        }


        private UnityEvent _onDeselect = new UnityEvent();
        /// <summary>
        /// Typed to carry the PointerEventData, unlike the other five parameterless events.
        /// </summary>
        private PointerDownEvent _onPointerDown = new PointerDownEvent();
        private UnityEvent _onPointerEnter = new UnityEvent();
        private UnityEvent _onPointerExit = new UnityEvent();
        private UnityEvent _onPointerUp = new UnityEvent();
        private UnityEvent _onSelect = new UnityEvent();

        public UnityEvent OnDeselect
        {
            get
            {
                return this._onDeselect;
            }
        }
        public PointerDownEvent OnPointerDwon
        {
            get
            {
                return this._onPointerDown;
            }
        }

        public UnityEvent OnPointerEnter
        {
            get
            {
                return this._onPointerEnter;
            }
        }

        public UnityEvent OnPointerExit
        {
            get
            {
                return this._onPointerExit;
            }
        }

        public UnityEvent OnPointerUp
        {
            get
            {
                return this._onPointerUp;
            }
        }


        public UnityEvent OnSelect
        {
            get
            {
                return this._onSelect;
            }
        }

        /// <summary>
        /// Clears every event on destruction, so listeners added from other objects are dropped
        /// once the component is gone.
        /// </summary>
        private void OnDestroy()
        {
            this._onDeselect.RemoveAllListeners();
            this._onPointerDown.RemoveAllListeners();
            this._onPointerEnter.RemoveAllListeners();
            this._onPointerExit.RemoveAllListeners();
            this._onPointerUp.RemoveAllListeners();
            this._onSelect.RemoveAllListeners();
        }

        /// <summary>
        /// Explicit implementations keep the interface methods off the public surface, which lets
        /// the public properties reuse the names OnSelect, OnDeselect and so on.
        /// </summary>
        void IDeselectHandler.OnDeselect(BaseEventData eventData)
        {
            this._onDeselect.Invoke();
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            this._pointerEventData = eventData;
            this._onPointerDown.Invoke(eventData);
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            this._pointerEventData = eventData;
            this._onPointerEnter.Invoke();
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            this._pointerEventData = eventData;
            this._onPointerExit.Invoke();
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            this._pointerEventData = eventData;
            this._onPointerUp.Invoke();
        }

        void ISelectHandler.OnSelect(BaseEventData eventData)
        {
            this._onSelect.Invoke();
        }

        public class PointerDownEvent : UnityEvent<PointerEventData> { }
    }
}
