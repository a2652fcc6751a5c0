/*
 * Base for components that poll a target GameObject every LateUpdate. Awake defaults the target to
 * its own GameObject, which runs TargetChanged, and then calls OnAwake; subclasses override Detect
 * to read the target's state.
 */
using UnityEngine;

namespace Common._evbevelControl
{
    public class PropertyDetector : MonoBehaviour
    {
        private GameObject _target;

        public GameObject Target
        {
            get { return _target; }
            set
            {
                _target = value;
                TargetChanged();
            }
        }

        protected virtual void TargetChanged()
        {

        }

        void Awake()
        {
            if (Target == null) Target = this.gameObject;
            OnAwake();
        }
        void LateUpdate()
        {
            Detect();
        }

        protected virtual void OnAwake()
        {

        }
        protected virtual void Detect()
        {

        }
    }
}
