/*
 * Computes every root folder from Application.streamingAssetsPath on each access. Both
 * configuration roots end with a slash; the other roots do not.
 */
using Autofac;
using UnityEngine;

namespace UICommon.ResourcePath
{
    [Register(Singleton = true)]
    internal class ResPath : IResourcePath
    {
        public string RuntimeRoot => Application.streamingAssetsPath + "/GUIFactory";
        public string RuntimeConfigurationRoot => RuntimeRoot + "/Configuration/";
        public string ConfigurationRoot => EditorRoot + "/Configuration/";
        public string EditorRoot => Application.streamingAssetsPath + "/GUIEditor";
        public string FontRoot => Application.streamingAssetsPath + "/Font";


    }
}
