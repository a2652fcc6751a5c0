/*
 * Creates each event type on its first request and returns that same object afterwards; as a
 * registered singleton, every resolver shares the one dictionary.
 */
using System;
using System.Collections.Generic;
using Autofac;

namespace Tomato.Events
{
    [Register(Singleton = true)]
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            if (!_events.TryGetValue(typeof(TEvent), out var pubSubEvent))
            {
                pubSubEvent = new TEvent();
                _events.Add(typeof(TEvent), pubSubEvent);
            }
            return (TEvent)pubSubEvent;
        }
    }
}
