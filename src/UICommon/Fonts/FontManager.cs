/*
 * Hands out Font objects by alias and caches them in a dictionary. Built-in Arial is both the
 * default and a preset entry. A missing alias is loaded on demand from the bundle that the
 * configuration reader lists for it. A failed load returns Arial without caching it, and a bundle
 * that holds no font also removes the alias from the reader, so later requests fall straight back
 * to the default.
 */
using System.Collections.Generic;
using UICommon.ResourcePath;
using UnityEngine;
using UICommon.ResourcesLoader;
using Autofac;
using RichText.Core;

namespace UICommon.Fonts
{
    [Register(Singleton = true)]
    internal class FontManager : IFontManager
    {
        private readonly IFontConfigurationReader _configurationReader;

        private readonly Font _defaultFont;
        private readonly Dictionary<string, Font> _dictFonts = new Dictionary<string, Font>();

        public FontManager(IFontConfigurationReader configurationReader)
        {
            _configurationReader = configurationReader;
            // The configuration is read once here, so the descriptions exist before any GetFont
            // call.
            _configurationReader.Read();

            _defaultFont = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            // Preset so that GetFont("Arial") returns the built-in font without any configuration
            // lookup.
            _dictFonts.Add("Arial", _defaultFont);
        }

        public List<string> GetFontAliasList()
        {
            List<string> fontNameList = new List<string>();
            foreach (var desc in _configurationReader.Descriptions)
            {
                fontNameList.Add(desc.Name);
            }
            return fontNameList;
        }

        public List<string> GetExternFontAliasList()
        {
            List<string> fontNameList = GetFontAliasList();
            // Arial is put first, ahead of the configured aliases.
            fontNameList.Insert(0, "Arial");
            return fontNameList;
        }

        public Font GetFont(string alias)
        {
            // Both null and empty aliases get the default font.
            if (string.IsNullOrEmpty(alias)) return _defaultFont;

            Font font = null;
            // A key that is present but holds null is reloaded; an absent key is added only after
            // a successful load. On failure the default font is returned but not cached.
            if (_dictFonts.ContainsKey(alias))
            {
                _dictFonts.TryGetValue(alias, out font);
                if (null == font)
                {
                    if (Load(alias, out font))
                    {
                        _dictFonts[alias] = font;
                    }
                }
            }
            else
            {
                if (Load(alias, out font))
                {
                    _dictFonts.Add(alias, font);
                }
            }
            return font;
        }

        protected bool Load(string aliasName, out Font font)
        {
            IFontDescription fontDescription = _configurationReader.GetFontDescription(aliasName);
            if (null == fontDescription)
            {
                font = _defaultFont;
                Debug.Log("FontManager Load Font, Get default!!!, " + aliasName);
                return false;
            }
            Font tfont = null;
            IContainer di = DependencyInjection.Container;
            IResourcePath path = di.Resolve<IResourcePath>();
            // A new loader per call, rooted at FontRoot instead of the runtime root. This LoadSync
            // overload invokes its callback before returning, so tfont is already set when it is
            // read below.
            var loader = new RuntimeResourceLoader(path){ResRoot = path.FontRoot };
            loader.LoadSync<Font>(fontDescription.AssetBundle, (fonts) =>
                {
                    // Only the first Font in the bundle is used; an empty or unloadable bundle
                    // counts as a failure.
                    tfont = null == fonts || fonts.Length == 0 ? null : fonts[0];
                    if (null == tfont)
                    {
                        // With the description gone, later requests for this alias take the
                        // no-description branch and get the default at once.
                        _configurationReader.RemoveDirtyCache(aliasName);
                        Debug.Log("FontManager Remove Font Description Dirty Cache!!!");
                    }
                    else
                    {
                        FixBrokenWord(tfont);
                    }

                });

            font = null == tfont ? _defaultFont : tfont;
            return null != tfont;
        }

        private static void FixBrokenWord(Font font)
        {
            RichText.Core.RichText.FixBrokenWord(font);
        }
    }
}
