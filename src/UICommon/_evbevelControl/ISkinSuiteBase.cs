/*
 * Skin suite contract with a single ForceApply that takes the target GameObject.
 */
using JetBrains.Annotations;
using NAssetsDatabase;
using UnityEngine;

namespace UICommon._evbevelControl
{
    public interface ISkinSuiteBase
    {
        void ForceApply(GameObject target);
    }
}
