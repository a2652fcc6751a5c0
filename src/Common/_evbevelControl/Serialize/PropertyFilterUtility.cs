/*
 * Collects the names of a type's public instance fields, followed by its public instance
 * properties, inherited ones included. Static and non-public members are left out, and the result
 * keeps the order and any repeats from reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Common._evbevelControl.Serialize {
    public static class PropertyFilterUtility {
        public static List<string> GetPublicMembers(Type type) {
            var typeFields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
            var result = typeFields.Select(typeField => typeField.Name).ToList();
            var typeProperties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            result.AddRange(typeProperties.Select(typeProperty => typeProperty.Name));
            return result;
        }
    }
}
