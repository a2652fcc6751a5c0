/*
 * Exposes its GameObject's Start and OnDestroy as two UnityEvents that other code can subscribe
 * to.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Common.Common
{
    public class ObjectLifeCycleManager : MonoBehaviour
    {

        private UnityEvent _onObjectStart = new UnityEvent();
        public UnityEvent OnObjectStart
        {
            get
            {
                return this._onObjectStart;
            }
        }

        private UnityEvent _onObjectDestroy = new UnityEvent();
        public UnityEvent OnObjectDestroy
        {
            get
            {
                return this._onObjectDestroy;
            }
        }

        private void Start()
        {
            this._onObjectStart.Invoke();
        }

        private void OnDestroy()
        {
            // The destroy event fires before both events drop their listeners, so subscribers get
            // one last call and none carry over.
            this._onObjectDestroy.Invoke();

            this._onObjectStart.RemoveAllListeners();
            this._onObjectDestroy.RemoveAllListeners();
        }
    }
}
