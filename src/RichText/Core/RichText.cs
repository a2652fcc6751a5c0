using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RichText.Core
{
    public static class RichText
    {
        private static readonly HashSet<Font> FixedFonts = new HashSet<Font>();

        /// <summary>
        /// Keeps text in a dynamic font from breaking: when the font's glyph texture is rebuilt, the
        /// texts that use it are laid out again.
        /// </summary>
        public static void FixBrokenWord(Font font)
        {
            if (FixedFonts.Count == 0) Font.textureRebuilt += OnTextureRebuilt;
            FixedFonts.Add(font);
        }

        private static void OnTextureRebuilt(Font font)
        {
            if (!FixedFonts.Contains(font)) return;
            foreach (var text in Object.FindObjectsOfType<Text>())
            {
                if (text.font == font) text.FontTextureChanged();
            }
        }
    }
}
