/*
 * For Button and any type derived from it, Filter returns true when a name matches one of Button's
 * public instance fields or properties, inherited ones included. The list is gathered once at
 * construction, and the match is exact and case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Common.Serialize;
using UnityEngine.UI;

namespace Common._evbevelControl.Serialize {
    [Register]
    public class ButtonPropertyFilter : IJsonPropertyFilter {
        private readonly List<string> _excludePropertyNames;

        public ButtonPropertyFilter() {
            _excludePropertyNames = PropertyFilterUtility.GetPublicMembers(typeof(Button));
        }

        public bool CanFilter(Type type) {
            return typeof(Button).IsAssignableFrom(type);
        }

        public bool Filter(string propertyName) {
            return _excludePropertyNames.Any(t => t.Equals(propertyName));
        }
    }
}
