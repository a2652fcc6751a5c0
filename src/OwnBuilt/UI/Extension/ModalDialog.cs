using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace OwnBuilt.UI.Extension
{
    /// <summary>
    /// The backdrop behind a popup: a touch on it raises OnTouchEvent.
    /// </summary>
    public class ModalDialog : MonoBehaviour, IPointerDownHandler
    {
        public UnityEvent OnTouchEvent { get; } = new UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            OnTouchEvent.Invoke();
        }
    }
}
