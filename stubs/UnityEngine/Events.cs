// Stand-in for the Unity engine, not the engine itself: UnityEvent and UnityAction, runtime
// listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _listeners = new List<Delegate>();

        protected void Add(Delegate listener) => _listeners.Add(listener);

        /// <summary>
        /// Removes only the first equal delegate, whereas Unity's RemoveListener removes every
        /// listener with the same target and method.
        /// </summary>
        protected void Remove(Delegate listener) => _listeners.Remove(listener);

        public void RemoveAllListeners() => _listeners.Clear();

        /// <summary>Listeners added or removed while invoking take effect from the next Invoke.</summary>
        protected IEnumerable<T> Listeners<T>() where T : Delegate => _listeners.ConvertAll(l => (T)l);
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (var call in Listeners<UnityAction>()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in Listeners<UnityAction<T0>>()) call(arg0);
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var call in Listeners<UnityAction<T0, T1>>()) call(arg0, arg1);
        }
    }
}
