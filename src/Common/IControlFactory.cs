/*
 * Creates controls by type string and reports the results through a callback instead of returning
 * them.
 */
using System;

namespace Common
{
    public interface IControlFactory
    {
        void CreateControl(string controlType, System.Action<UnityEngine.GameObject, string> createCallback);
    }
}
