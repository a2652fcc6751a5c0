/*
 * For MonoBehaviour and every subclass, Filter returns true for MonoBehaviour's public instance
 * field and property names gathered once at construction. Inherited Component and Object
 * properties such as name, tag and enabled are included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Common.Serialize;
using UnityEngine;

namespace Common._evbevelControl.Serialize {
    [Register]
    public class MonoBehaviourPropertyFilter : IJsonPropertyFilter {
        private readonly List<string> _excludePropertyNames;

        public MonoBehaviourPropertyFilter() {
            _excludePropertyNames = PropertyFilterUtility.GetPublicMembers(typeof(MonoBehaviour));
        }

        public bool CanFilter(Type type) {
            return typeof(MonoBehaviour).IsAssignableFrom(type);
        }

        public bool Filter(string propertyName) {
            return _excludePropertyNames.Any(t => t.Equals(propertyName));
        }
    }
}
