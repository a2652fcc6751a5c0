using System;
using System.Collections.Generic;

namespace Tomato.Events
{
    /// <summary>
    /// An event with a payload; Unsubscribe takes the same method (and target) that was subscribed.
    /// </summary>
    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            _subscribers.Add(action);
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            _subscribers.Remove(action);
        }

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in _subscribers.ToArray())
            {
                subscriber(payload);
            }
        }
    }
}
