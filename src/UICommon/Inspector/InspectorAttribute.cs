/*
 * InspectorLabel derives from Unity's HeaderAttribute, so the given label is drawn as a header
 * above the field. InspectorResource is a deprecated marker that stores a resource type for a
 * field or property.
 */
using System;
using UnityEngine;

namespace UICommon.Inspector
{
    [AttributeUsage(AttributeTargets.Field  | AttributeTargets.Property)]
    public class InspectorLabelAttribute : HeaderAttribute
    {
        public InspectorLabelAttribute(string label) : base(label) {}
    }

    [Obsolete("Attribute InspectorResource has been deprecated. Use AssetObject Instead.")]
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InspectorResourceAttribute : Attribute
    {
        public InspectorResourceType ResType;

        public InspectorResourceAttribute(InspectorResourceType type)
        {
            this.ResType = type;
        }
    }

}
