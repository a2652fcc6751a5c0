using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UIDesigner.Tests
{
    /// <summary>
    /// The engine stand-in keeps one scene per process: each test starts and ends with it empty.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected SceneTest() => EngineLoop.Reset();

        public void Dispose() => EngineLoop.Reset();

        protected static RectTransform UiObject(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name, typeof(RectTransform));
            foreach (var type in components) go.AddComponent(type);
            go.transform.SetParent(parent, false);
            return (RectTransform)go.transform;
        }
    }
}
