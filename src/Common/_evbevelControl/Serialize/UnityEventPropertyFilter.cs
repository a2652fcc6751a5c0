/*
 * For UnityEvent and every subclass, Filter returns true for every property name, whatever it is.
 */
using System;
using Autofac;
using Common.Serialize;
using UnityEngine.Events;

namespace Common._evbevelControl.Serialize {
    [Register]
    class UnityEventPropertyFilter : IJsonPropertyFilter {
        public bool CanFilter(Type type) {
            return typeof(UnityEvent).IsAssignableFrom(type);
        }

        public bool Filter(string propertyName) {
            return true;
        }
    }
}
