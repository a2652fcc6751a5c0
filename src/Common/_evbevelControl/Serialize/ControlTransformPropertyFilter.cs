/*
 * CanFilter accepts any type assignable to IRectTransform, while the two names it matches,
 * SizeChangedEvent and ScaleChangedEvent, are taken from ControlTransform through nameof. Filter
 * returns true only for those exact, case-sensitive names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Common.Serialize;
using Common._evbevelControl.Components;

namespace Common._evbevelControl.Serialize {
    [Register]
    public class ControlTransformPropertyFilter : IJsonPropertyFilter {
        private readonly List<string> _excludePropertyNames;

        public ControlTransformPropertyFilter() {
            _excludePropertyNames = (new List<string> {
                nameof(ControlTransform.SizeChangedEvent),
                nameof(ControlTransform.ScaleChangedEvent)
            });
        }

        public bool CanFilter(Type type) {
            return typeof(IRectTransform).IsAssignableFrom(type);
        }

        public bool Filter(string propertyName) {
            return _excludePropertyNames.Any(t => t.Equals(propertyName));
        }
    }
}
