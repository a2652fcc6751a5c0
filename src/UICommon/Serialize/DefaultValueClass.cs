/*
 * Marker attribute for classes; it carries no data.
 */
using System;
using UnityEngine;

namespace UICommon.Serialize
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultValueClass : Attribute
    {
        public DefaultValueClass()
        {

        }
    }
}
