/*
 * The transition states, plus three UnityEvent types that each pair a sprite, a colour or a path
 * string with the state it belongs to.
 */
using UnityEngine;
using UnityEngine.Events;

namespace OwnBuilt.UI
{
    /// <summary>
    /// The states of a selectable's transition.
    /// </summary>
    public enum TranstionStaus
    {
        Normal,
        Highlighted,
        Pressed,
        Selected,
        Disabled,
    }

    public class SpriteValueChange : UnityEvent<Sprite, TranstionStaus>
    {
    }

    public class ColorChangeEvent : UnityEvent<Color, TranstionStaus>
    {
    }

    public class SpritePathChangeEvent : UnityEvent<string, TranstionStaus>
    {
    }
}
