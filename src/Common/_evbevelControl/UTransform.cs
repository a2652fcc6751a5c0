/*
 * A UIMonoBehaviour that exposes a settable SizeChangedEvent callback; nothing in this code
 * invokes it.
 */
using System;
using UnityEngine;

namespace Common._evbevelControl
{
	public class UTransform : UIMonoBehaviour
	{
        public Action<GameObject, Vector2> SizeChangedEvent { get; set; }
		protected override void OnAwake()
		{
			base.OnAwake();
		}
    }
}
