/*
 * Loads Unity objects from asset bundle files under a root folder. The sync overloads return one
 * named asset, several named assets, or all assets of a type, invoking the callback before
 * unloading the bundle with Unload(false). LoadAsync does the same work inside a coroutine. The
 * runtime and editor subclasses only pick their starting root, and ResRoot can be reassigned, as
 * FontManager does for fonts.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using Common;
using UICommon.ResourcePath;
using Autofac;

namespace UICommon.ResourcesLoader
{
    public class ResourceLoader
    {
        protected readonly IResourcePath Path;
        /// <summary>
        /// Empty until a subclass or a ResRoot assignment sets it; with it empty, paths are used as
        /// given.
        /// </summary>
        protected string PathRoot = string.Empty;

        public ResourceLoader(IResourcePath path)
        {
            this.Path = path;
        }

        public virtual string ResRoot
        {
            get
            {
                return PathRoot;
            }
            set
            {
                PathRoot = value;
            }
        }

        public void LoadSync<T>(string path, string asset, System.Action<T> callback, bool releactive = true) where T : Object
        {
            // With releactive false, path is used exactly as passed and ResRoot is ignored.
            string loadPath = releactive ? GetPath(path) : path;
            AssetBundle ab = AssetBundle.LoadFromFile(loadPath);
            // A missing bundle or asset gives the callback null instead of throwing.
            T @object = null == ab ? default(T) : ab.LoadAsset<T>(asset);

            if (null != callback) callback(@object);
            if (null != ab) ab.Unload(false);
        }

        public void LoadSync<T>(string relactivepath, string[] assets, System.Action<List<T>> callback) where T : Object
        {
            List<T> loadedObjects = new List<T>();

            string loadPath = GetPath(relactivepath);
            AssetBundle ab = AssetBundle.LoadFromFile(loadPath);
            foreach (string asset in assets)
            {
                // The result keeps one slot per requested name: ["a","b"] with b missing gives
                // [a-object, null].
                loadedObjects.Add(null == ab ? default(T) : ab.LoadAsset<T>(asset));
            }
            if (null != callback) callback(loadedObjects);
            if (null != ab) ab.Unload(false);
        }


        public void LoadSync<T>(string relactivepath, System.Action<T[]> callback) where T : Object
        {
            string loadPath = GetPath(relactivepath);
            AssetBundle ab = AssetBundle.LoadFromFile(loadPath);
            // The callback receives a null array, not an empty one, when the bundle fails to load.
            T[] ts = null == ab ? null : ab.LoadAllAssets<T>();
            if (null != callback) callback(ts);
            if (null != ab) ab.Unload(false);
        }


        public void LoadAsync<T>(string relactivepath, string asset, System.Action<T> callback) where T : Object
        {
            string loadPath = GetPath(relactivepath);
            // Runs the load as a coroutine; the callback fires on a later frame, or at once with
            // null when the bundle fails to load.
            new Task(LoadAsyncCoroutine<T>(loadPath, asset, callback), true);
        }

        private IEnumerator LoadAsyncCoroutine<T>(string file, string asset, System.Action<T> callback) where T : Object
        {
            AssetBundle ab = AssetBundle.LoadFromFile(file);
            if (null == ab)
            {
                if (null != callback) callback(null);
                yield break;
            }
            var request = ab.LoadAssetAsync(asset);
            yield return request.isDone;
            try
            {
                // The exception is thrown inside the coroutine, so the callback is not invoked for
                // a missing asset; the bundle is unloaded either way.
                if (null == request.asset) throw new System.ArgumentNullException("AssetBundleLoader Load Objet is null, file: " + file + ", name: " + asset);
                if (null != callback) callback(request.asset as T);
            }
            finally
            {
                ab.Unload(false);
            }
        }
        private string GetPath(string relactive)
        {
            // Example: root ".../Font" and "x.assetbundle" give ".../Font/x.assetbundle"; any
            // backslashes then become forward slashes.
            string path = System.IO.Path.Combine(this.ResRoot, relactive);
            path = path.Replace('\\', '/');
            return path;
        }
    }


    [Register(Singleton = true)]
    public class RuntimeResourceLoader : ResourceLoader, IRuntimeResourceLoader
    {
        public RuntimeResourceLoader(IResourcePath path) : base(path)
        {
            // Starts from the runtime root folder.
            PathRoot = Path.RuntimeRoot;
        }
    }

    [Register()]
    public class EditorResourceLoader : ResourceLoader, IEditorResourceLoader
    {

        public EditorResourceLoader(IResourcePath path) : base(path)
        {
            // Starts from the editor root folder.
            PathRoot = Path.EditorRoot;
        }

    }
}
