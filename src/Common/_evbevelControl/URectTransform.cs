/*
 * A UTransform subtype whose OnAwake only calls the base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common._evbevelControl
{
    public class URectTransform : UTransform
    {
        protected override void OnAwake()
        {
            base.OnAwake();
        }
    }
}
