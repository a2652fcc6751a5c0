/*
 * Holds a settable Color, and Show takes a callback that receives a Color.
 */
using System;

using UnityEngine;

namespace Common
{
    public interface IColorPicker
    {
        Color Color { get; set; }

        void Show(System.Action<Color> colorCallback);
    }
}
