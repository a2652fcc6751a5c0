/*
 * Builds the list of available fonts from font.json in the font root. The JSON maps each bundle
 * file name, without extension, to a font alias. Read parses the file with a blocking WWW request
 * and then turns each mapping into a FontDescription. On Windows player and editor, only bundles
 * actually present in the folder are kept; on other platforms every entry is trusted. Lookups go
 * by alias, and FontManager drops an alias through RemoveDirtyCache when its bundle yields no
 * font.
 */
using System.Collections.Generic;
using UICommon.ResourcePath;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using UICommon.ResourcesLoader;
using Autofac;

namespace UICommon.Fonts
{
    [Register(Singleton = true)]
    internal class FontConfigurationReader : IFontConfigurationReader
    {
        /// <summary>
        /// Read appends to this list without clearing it, so each call to Read adds the entries
        /// again.
        /// </summary>
        private readonly List<FontDescription> _listFontsDescriptions = new List<FontDescription>();

        private readonly IResourcePath _resourcePath;
        private readonly string _fontConfiguartionName = "font.json";

        public FontConfigurationReader(IResourcePath resourcePath)
        {
            _resourcePath = resourcePath;
        }

        public void Read()
        {
            var dicts = FontConfigurationParser();
            // The parser returns an empty dictionary on failure, but a JSON text of null
            // deserializes to null, which this check covers.
            if (null == dicts) return;

            InitializeFontDescriptions(dicts);
        }

        private void InitializeFontDescriptions(Dictionary<string, string> dicts)
        {
            if (null == dicts) return;

            string bundleExtension = ".assetbundle";
            // Example: with {"song":"Song"} and song.assetbundle in the folder, this adds Name
            // "Song" and AssetBundle "song.assetbundle"; a key whose file is absent is skipped.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                string path = _resourcePath.FontRoot;
                DirectoryInfo folder = new DirectoryInfo(path);
                if (folder.Exists)
                {
                    FileInfo[] files = folder.GetFiles();
                    foreach (var f in files)
                    {
                        // The comparison is case-sensitive, so a file ending in ".AssetBundle" is
                        // ignored.
                        if (!f.Extension.Equals(bundleExtension)) continue;

                        string filename = Path.GetFileNameWithoutExtension(f.Name);
                        if (dicts.ContainsKey(filename))
                        {
                            FontDescription fontDescription = new FontDescription()
                            {
                                Name = dicts[filename],
                                AssetBundle = f.Name
                            };
                            _listFontsDescriptions.Add(fontDescription);
                        }
                    }
                }
            }
            else
            {
                // Builds an entry from every key by appending the extension, without checking that
                // the file exists.
                foreach (var item in dicts)
                {
                    FontDescription fontDescription = new FontDescription()
                    {
                        Name = item.Value,
                        AssetBundle = item.Key + bundleExtension
                    };
                    _listFontsDescriptions.Add(fontDescription);
                }
            }
        }



        private Dictionary<string, string> FontConfigurationParser()
        {
            Dictionary<string, string> dicts = new Dictionary<string, string>();

            string file = _resourcePath.FontRoot + "/" + _fontConfiguartionName;
            try
            {
                if (Application.platform != RuntimePlatform.Android)
                {
                    file = "file:///" + file;
                }
                using WWW www = new WWW(file);
                while (!www.isDone) { };
                // Reached only after the busy-wait above, which blocks the calling thread until
                // the request finishes; on error the dictionary stays empty.
                if (null != www.error)
                {
                    Debug.Log("GUI FontConfigurationReader 读取文字配置失败：" + file);
                }
                else
                {
                    // The JSON must be a flat object of string keys to string values.
                    dicts = JsonConvert.DeserializeObject<Dictionary<string, string>>(www.text);
                }
            }
            catch (System.Exception exception)
            {
                // Any exception is logged, and the empty dictionary is returned instead.
                Debug.LogException(exception);
            }

            return dicts;
        }

        public List<IFontDescription> Descriptions
        {
            get
            {
                // A new list is built on each access, so callers cannot change the internal list,
                // and each call allocates.
                List<IFontDescription> list = new List<IFontDescription>();
                foreach (var desc in _listFontsDescriptions)
                {
                    list.Add(desc);
                }
                return list;
            }
        }

        public IFontDescription GetFontDescription(string alias)
        {
            // Linear search through a fresh copy; the first entry whose Name equals alias wins.
            foreach (var desc in Descriptions)
            {
                if (desc.Name == alias)
                    return desc;
            }
            return null;
        }

        public void RemoveDirtyCache(string alias)
        {
            // Removes only the first entry with this alias and stops.
            for (int index = 0; index < _listFontsDescriptions.Count; index++)
            {
                var fontDescriptionItem = _listFontsDescriptions[index];
                if (fontDescriptionItem.Name == alias)
                {
                    _listFontsDescriptions.RemoveAt(index);
                    break;
                }
            }
        }
    }
}
