/*
 * For MaskableGraphic and its subclasses, Filter returns true for any of MaskableGraphic's public
 * instance field or property names, inherited ones included. These names are gathered once at
 * construction, and members added by subclasses are not in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Common.Serialize;
using UnityEngine.UI;

namespace Common._evbevelControl.Serialize {
    [Register]
    public class MaskableGraphicPropertyFilter : IJsonPropertyFilter {
        private readonly List<string> _excludePropertyNames;

        public MaskableGraphicPropertyFilter() {
            _excludePropertyNames = PropertyFilterUtility.GetPublicMembers(typeof(MaskableGraphic));
        }

        public bool CanFilter(Type type) {
            return typeof(MaskableGraphic).IsAssignableFrom(type);
        }

        public bool Filter(string propertyName) {
            return _excludePropertyNames.Any(t => t.Equals(propertyName));
        }
    }
}
