// Stand-in for the Unity engine, not the engine itself: asset bundles, built-in resources, WWW for
// file URLs and Application's paths.
//
// A bundle here is a plain text file, one entry a line ('#' starts a comment):
//   Font NAME | Sprite NAME                       a font or a (blank) sprite asset
//   GameObject NAME [Component ...] [key=value ...] a GameObject asset
//   <two spaces a level>NAME [Component ...] [key=value ...]  a child of the entry above it
// Components are type names, the engine's or the program's, short or full; RectTransform makes
// the object a UI object. Keys: active=false (starts inactive), text=VALUE or text="A VALUE" (its
// Text's text), sprite=NAME (its Image's sprite; a blank sprite of that name where the bundle has
// none). An InputField's text component is its child named Text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Font : Object
    {
        private readonly HashSet<char> _characters = new HashSet<char>();

        /// <summary>Raised when a font's glyph texture is rebuilt.</summary>
        public static event Action<Font> textureRebuilt;

        /// <summary>Characters not yet in the glyph texture make it rebuild.</summary>
        public void RequestCharactersInTexture(string characters)
        {
            if (characters.Count(_characters.Add) > 0) textureRebuilt?.Invoke(this);
        }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class AssetBundle : Object
    {
        private static readonly Regex Token = new Regex("(\\w+)=\"([^\"]*)\"|(\\S+)");
        private static readonly HashSet<string> Loaded = new HashSet<string>();
        private readonly List<Object> _assets = new List<Object>();
        private string _file;

        /// <summary>
        /// Null, with an error logged, when the file is missing or not a bundle, or, as in the
        /// engine, while a bundle from the same file is loaded and not yet unloaded.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            try
            {
                var bundle = new AssetBundle { name = Path.GetFileName(path), _file = Path.GetFullPath(path) };
                if (Loaded.Contains(bundle._file))
                {
                    Debug.LogError("A bundle from this file is still loaded: " + path);
                    return null;
                }
                var parents = new List<GameObject>();
                foreach (var raw in File.ReadAllLines(path))
                {
                    var line = raw.Split('#')[0];
                    if (line.Trim().Length == 0) continue;
                    int depth = (line.Length - line.TrimStart().Length) / 2;
                    var tokens = Token.Matches(line).Select(m => m.Value).ToList();
                    if (depth == 0 && tokens[0] == "Font") bundle._assets.Add(new Font { name = tokens[1] });
                    else if (depth == 0 && tokens[0] == "Sprite") bundle._assets.Add(new Sprite { name = tokens[1] });
                    else
                    {
                        if (depth == 0 && tokens[0] != "GameObject") throw new InvalidDataException(line);
                        var go = new GameObject(tokens[depth == 0 ? 1 : 0], true);
                        parents.RemoveRange(depth, parents.Count - depth);
                        if (depth == 0) bundle._assets.Add(go);
                        else go.transform.SetParent(parents[depth - 1].transform, false);
                        parents.Add(go);
                        foreach (var token in tokens.Skip(depth == 0 ? 2 : 1)) bundle.Apply(go, token);
                    }
                }
                foreach (var field in bundle._assets.OfType<GameObject>().SelectMany(g => g.GetComponentsInChildren<InputField>(true)))
                    field.textComponent = field.transform.Find("Text")?.GetComponent<Text>();
                Loaded.Add(bundle._file);
                return bundle;
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is ArgumentException || e is UnauthorizedAccessException)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
        }

        private void Apply(GameObject go, string token)
        {
            var match = Regex.Match(token, "^(\\w+)=\"?([^\"]*)\"?$");
            if (!match.Success)
            {
                go.AddComponent(ComponentType(token));
                return;
            }
            var value = match.Groups[2].Value;
            switch (match.Groups[1].Value)
            {
                case "active": go.SetActiveSilently(bool.Parse(value)); break;
                case "text": go.GetComponent<Text>().text = value; break;
                case "sprite":
                    go.GetComponent<Image>().sprite = _assets.OfType<Sprite>().FirstOrDefault(s => s.name == value) ?? new Sprite { name = value };
                    break;
                default: throw new InvalidDataException(token);
            }
        }

        private static Type ComponentType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes)
                .FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.Name == name || t.FullName == name))
            ?? throw new InvalidDataException("unknown component " + name);

        private static IEnumerable<Type> SafeTypes(System.Reflection.Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>Asset names match without regard to case, as in Unity.</summary>
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

        private Object LoadAsset(string name, Type type) =>
            _assets.FirstOrDefault(a => type.IsInstanceOfType(a) && string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase));

        public T[] LoadAllAssets<T>() where T : Object => _assets.OfType<T>().ToArray();

        public AssetBundleRequest LoadAssetAsync(string name) => new AssetBundleRequest { asset = LoadAsset(name, typeof(Object)), isDone = true };

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) _assets.ForEach(Destroy);
            Loaded.Remove(_file);
            destroyed = true;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> BuiltIn = new Dictionary<string, Object>();

        /// <summary>The built-in fonts, e.g. "Arial.ttf".</summary>
        public static Object GetBuiltinResource(Type type, string path)
        {
            if (type != typeof(Font)) return null;
            if (!BuiltIn.TryGetValue(path, out var font)) BuiltIn[path] = font = new Font { name = Path.GetFileNameWithoutExtension(path) };
            return font;
        }
    }

    /// <summary>Reads file URLs (and plain paths) at once.</summary>
    public sealed class WWW : IDisposable
    {
        public WWW(string url)
        {
            var path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            while (path.StartsWith("//")) path = path.Substring(1);
            try
            {
                text = File.ReadAllText(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                error = e.Message;
            }
        }

        public string error { get; }
        public bool isDone => true;
        public string text { get; } = string.Empty;

        /// <summary>The file is read at once, so there is nothing left to release.</summary>
        public void Dispose() { }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>The StreamingAssets folder beside the running program.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets").Replace('\\', '/');
    }
}
