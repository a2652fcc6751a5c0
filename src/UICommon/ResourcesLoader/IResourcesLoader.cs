/*
 * Loader contracts for the editor and for runtime, both of which load Unity objects by path and
 * asset name and deliver the results through callbacks instead of return values. The runtime
 * loader adds an overload that takes only a path and delivers an array of T.
 */
namespace UICommon.ResourcesLoader
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    public interface IEditorResourceLoader
    {
        void LoadSync<T>(string path, string asset,Action<T> callback, bool relactive = true)
            where T : UnityEngine.Object;

            /// <summary>
            /// Several asset names produce one List&lt;T&gt; passed to a single callback, not one
            /// callback per asset.
            /// </summary>
            void LoadSync<T>(string relactivepath, string[] asset, Action<List<T>> callback)
            where T : UnityEngine.Object;

        void LoadAsync<T>(string relactivepath, string asset, Action<T> callback)
            where T : UnityEngine.Object;
    }

    public interface IRuntimeResourceLoader
    {
        void LoadSync<T>(string path, string asset,Action<T> callback, bool relactive = true) where T : UnityEngine.Object;

        /// <summary>
        /// With no asset name given, the results arrive together as one T array.
        /// </summary>
        void LoadSync<T>(string relactivepath,Action<T[]> callback) where T : UnityEngine.Object;
        
        void LoadSync<T>(string relactivepath, string[] asset, Action<List<T>> callback)
            where T : UnityEngine.Object;

        void LoadAsync<T>(string relactivepath, string asset, Action<T> callback)
            where T : UnityEngine.Object;
    }
}
