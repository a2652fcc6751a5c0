/*
 * CanFilter accepts Control and any type derived from it. Filter returns true for exactly four
 * member names: UseStageEditor, Is3dpControl, SceneNodeControl and controlTransform. The match is
 * exact and case-sensitive, and nameof keeps the names in step with renamed members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Common.Serialize;
using UnityEngine;
using UnityEngine.UI;

namespace Common._evbevelControl.Serialize {
    [Register]
    public class ControlPropertyFilter : IJsonPropertyFilter {
        private readonly List<string> _excludePropertyNames;

        public ControlPropertyFilter() {
            _excludePropertyNames = new List<string> {
                nameof(Control.UseStageEditor),
                nameof(Control.Is3dpControl),
                nameof(Control.SceneNodeControl),
                nameof(Control.controlTransform),
            };
        }

        public bool CanFilter(Type type) {
            return typeof(Control).IsAssignableFrom(type);
        }

        public bool Filter(string propertyName) {
            return _excludePropertyNames.Any(t => t.Equals(propertyName));
        }
    }
}
