/*
 * Exercises the asset-bundle loaders, the font manager, the runtime stage and window, and
 * NotifyMessage against bundles under the streaming-assets folder. Loaders return results through
 * callbacks: synchronous loads call back before returning, and asynchronous ones only after
 * EngineLoop.Frame steps a frame. A missing bundle reaches the callback as null, while an
 * asynchronous load of a missing asset never calls back. TestMessageBox, registered with the
 * container, records each message box that NotifyMessage asks for, so the test can read the
 * messages and answer them through their callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using OwnBuilt.UI;
using UICommon.Editor;
using UICommon.Fonts;
using UICommon.ResourcePath;
using UICommon.ResourcesLoader;
using UICommon.UI;
using UIFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIDesigner.Tests
{
    public class ResourceTests : SceneTest
    {
        private static IContainer Container => DependencyInjection.Container;

        /// <summary>
        /// Turns assets into their names, keeping null where an asset is missing and returning null
        /// for a null sequence.
        /// </summary>
        private static string[] Names<T>(IEnumerable<T> assets) where T : UnityEngine.Object => assets?.Select(a => a == null ? null : a.name).ToArray();

        [Fact]
        public void LoadersLoadFromTheirRoots()
        {
            var loader = Container.Resolve<IRuntimeResourceLoader>();
            Sprite one = null;
            // A relative path is resolved under the loader's runtime root.
            loader.LoadSync<Sprite>("skins/default", "down", s => one = s);
            Assert.Equal("down", one.name);
            // With false, the path is used as given: the full streaming-assets path finds the
            // sprite, while the relative one below finds nothing and hands null.
            loader.LoadSync<Sprite>(Application.streamingAssetsPath + "/GUIFactory/skins/default", "grey", s => one = s, false);
            Assert.Equal("grey", one.name);
            loader.LoadSync<Sprite>("skins/default", "down", s => one = s, false);
            Assert.Null(one);

            List<Sprite> some = null;
            // The list keeps the requested order, with null in place of the missing "nope".
            loader.LoadSync<Sprite>("skins/default", new[] { "grey", "nope", "hover" }, list => some = list);
            Assert.Equal(new[] { "grey", null, "hover" }, Names(some));
            Sprite[] all = null;
            // The array overload returns every sprite in the bundle in the bundle's own order.
            loader.LoadSync<Sprite>("skins/default", (Sprite[] sprites) => all = sprites);
            Assert.Equal(new[] { "hover", "down", "grey" }, Names(all));

            loader.LoadAsync<Sprite>("skins/default", "hover", s => one = s);
            // The asynchronous callback has not run yet; it runs during the next frame.
            Assert.Null(one);
            EngineLoop.Frame();
            Assert.Equal("hover", one.name);

            GameObject view = null;
            // The editor loader works from its own root; bundle and asset names are lower case,
            // while the loaded object is named UTransformEditor.
            Container.Resolve<IEditorResourceLoader>().LoadSync<GameObject>("utransformeditor", "utransformeditor", g => view = g);
            Assert.Equal("UTransformEditor", view.name);
        }

        [Fact]
        public void MissingBundleHandsTheCallbacksNull()
        {
            var loader = Container.Resolve<IRuntimeResourceLoader>();
            var calls = 0;
            // Each of the three overloads must call back once for a missing bundle: null, a list
            // of all nulls, and a null array.
            loader.LoadSync<Sprite>("skins/missing", "down", s => calls += s == null ? 1 : 0);
            loader.LoadSync<Sprite>("skins/missing", new[] { "a", "b" }, list => calls += list.All(s => s == null) ? 1 : 0);
            loader.LoadSync<Sprite>("skins/missing", (Sprite[] sprites) => calls += sprites == null ? 1 : 0);
            Assert.Equal(3, calls);
        }

        [Fact]
        public void AsyncLoadOfAMissingAssetEndsOnlyItsOwnCoroutine()
        {
            var loader = Container.Resolve<IRuntimeResourceLoader>();
            Sprite present = null;
            var missingAssetCalls = 0;
            var missingBundleCalls = 0;
            // A missing asset in an existing bundle never calls back, but it must not stop later
            // loads, which still complete.
            loader.LoadAsync<Sprite>("skins/default", "nope", s => missingAssetCalls++);
            loader.LoadAsync<Sprite>("skins/missing", "down", s => missingBundleCalls += s == null ? 1 : 0);
            EngineLoop.Frame();
            loader.LoadAsync<Sprite>("skins/default", "down", s => present = s);
            EngineLoop.Frame();
            Assert.Equal("down", present.name);
            Assert.Equal(0, missingAssetCalls);
            Assert.Equal(1, missingBundleCalls);
        }

        [Fact]
        public void FontManagerServesConfiguredFontsAndFallsBackToArial()
        {
            var fonts = Container.Resolve<IFontManager>();
            // The extern list adds Arial ahead of the configured aliases.
            Assert.Equal(new[] { "黑体" }, fonts.GetFontAliasList());
            Assert.Equal(new[] { "Arial", "黑体" }, fonts.GetExternFontAliasList());

            var font = fonts.GetFont("黑体");
            Assert.Equal("simhei", font.name);
            // Fonts are cached per alias, and an empty or unknown alias falls back to one shared
            // Arial.
            Assert.Same(font, fonts.GetFont("黑体"));
            var arial = fonts.GetFont("");
            Assert.Equal("Arial", arial.name);
            Assert.Same(arial, fonts.GetFont("unknown"));

            var label = UiObject("label", null, typeof(Text)).GetComponent<Text>();
            label.font = font;
            label.text = "abc";
            var other = UiObject("other", null, typeof(Text)).GetComponent<Text>();
            other.font = arial;
            other.text = "abc";
            // Requesting characters on one font must refresh only the texts using it: label
            // reports its three characters, other still none.
            font.RequestCharactersInTexture("xyz");
            Assert.Equal(3, label.cachedTextGenerator.characterCount);
            Assert.Equal(0, other.cachedTextGenerator.characterCount);
        }

        private class TestFontPath : IResourcePath
        {
            /// <summary>
            /// Only the font root is set, pointing at a test folder that also holds a bundle
            /// without a font.
            /// </summary>
            public string RuntimeRoot => null;
            public string RuntimeConfigurationRoot => null;
            public string ConfigurationRoot => null;
            public string EditorRoot => null;
            public string FontRoot => Application.streamingAssetsPath + "/FontTest";
        }

        [Fact]
        public void FontWhoseBundleHoldsNoFontIsDropped()
        {
            var fonts = new FontManager(new FontConfigurationReader(new TestFontPath()));
            // The broken alias is listed until its first GetFont, which falls back to Arial and
            // removes it from the list.
            Assert.Equal(new[] { "黑体", "Broken" }, fonts.GetFontAliasList());

            Assert.Equal("Arial", fonts.GetFont("Broken").name);
            Assert.Equal(new[] { "黑体" }, fonts.GetFontAliasList());
        }

        [Fact]
        public void RuntimeStageFindsOrMakesTheRootCanvas()
        {
            var stage = Container.Resolve<IRuntimeStage>();
            // A canvas nested under another object, a world-space canvas and one on the default
            // layer are all passed over, so the stage builds its own.
            var child = UiObject("child", UiObject("parent"), typeof(Canvas));
            child.gameObject.layer = LayerMask.NameToLayer("UI");
            new GameObject("world", typeof(Canvas)) { layer = LayerMask.NameToLayer("UI") }.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            new GameObject("default layer", typeof(Canvas));

            var made = stage.RootCanvas;
            Assert.Equal("UIRuntimeStage", made.name);
            Assert.NotNull(made.GetComponent<Canvas>());
            // The built canvas is cached and returned again.
            Assert.Same(made, stage.RootCanvas);

            UnityEngine.Object.Destroy(made);
            var main = new GameObject("Main", typeof(Canvas)) { layer = LayerMask.NameToLayer("UI") };
            // Once it is destroyed, a top-level UI-layer canvas is taken instead.
            Assert.Same(main, stage.RootCanvas);

            var named = new GameObject("UIRuntimeStage");
            // An object with this name is preferred over the canvas found above, even though it
            // has no Canvas.
            Assert.Same(named, stage.RootCanvas);
        }

        private class View : IWindowView
        {
            /// <summary>
            /// Each object the window passes to OnStart, in order.
            /// </summary>
            public readonly List<GameObject> Built = new List<GameObject>();

            public void OnStart(GameObject gameObject) => Built.Add(gameObject);
        }

        [Fact]
        public void RuntimeWindowIsBuiltOnFirstShowAndAfterDestroy()
        {
            var view = new View();
            var window = new RuntimeWindow("windows/notice", view);
            var root = Container.Resolve<IRuntimeStage>().RootCanvas.transform;

            // The first Show builds the window under the root canvas and calls OnStart once.
            window.Show();
            var built = Assert.Single(view.Built);
            Assert.Same(root, built.transform.parent);
            Assert.Equal("Notice", built.GetComponentInChildren<Text>().text);
            built.SetActive(false);
            // Showing again reactivates the same object rather than building a second one.
            window.Show();
            Assert.True(built.activeSelf);
            Assert.Equal(1, root.childCount);

            window.Destroy();
            Assert.True(built == null);
            // After Destroy, Show builds a new one, calling OnStart again while the root still
            // holds one child.
            window.Show();
            Assert.Equal(2, view.Built.Count);
            Assert.Equal(1, root.childCount);
        }

        [Fact]
        public void NotifyMessageShowsOneNoticeAtATime()
        {
            // Shown is static, so entries from other tests are cleared first.
            TestMessageBox.Shown.Clear();
            NotifyMessage.Send("a");
            // Sent while "a" is still open, this warning is expected never to appear.
            NotifyMessage.SendWarning("dropped");
            Assert.Equal(new[] { ("提示", "a") }, TestMessageBox.Shown.Select(s => (s.Title, s.Message)));

            TestMessageBox.Shown[0].CallBack(0);
            NotifyMessage.SendError("b");
            NotifyMessage.Send(new UICommon.Editor.Message { Title = "now", Content = "c" });
            TestMessageBox.Shown[1].CallBack(0);
            NotifyMessage.SendWarning("d");
            TestMessageBox.Shown[3].CallBack(0);
            TestMessageBox.Fails = true;
            // A failing box makes Send throw, yet the next Send still shows "e".
            Assert.Throws<InvalidOperationException>(() => NotifyMessage.Send("lost"));
            TestMessageBox.Fails = false;
            NotifyMessage.Send("e");
            TestMessageBox.Shown[4].CallBack(0);

            // Default titles follow the kind of notice, a Message supplies its own title, and
            // every box uses the OK type.
            Assert.Equal(new[] { ("提示", "a"), ("出错了", "b"), ("now", "c"), ("警告", "d"), ("提示", "e") }, TestMessageBox.Shown.Select(s => (s.Title, s.Message)));
            Assert.All(TestMessageBox.Shown, s => Assert.Equal(MessageBoxDefaultType.OK, s.Type));
        }
    }

    /// <summary>The hosting program's message box, as the tests host it.</summary>
    [Autofac.Register]
    public class TestMessageBox : IMessageBox
    {
        /// <summary>
        /// Static and shared by every instance; it holds each call's arguments, including the
        /// callback a test invokes to close the box.
        /// </summary>
        public static readonly List<(string Title, string Message, MessageBoxDefaultType Type, Action<int> CallBack)> Shown = new List<(string, string, MessageBoxDefaultType, Action<int>)>();

        /// <summary>
        /// When set, Show throws before recording anything.
        /// </summary>
        public static bool Fails;

        public void Show(string title, string message, MessageBoxDefaultType type, Action<int> callBack, MessageBoxIcon icon = default)
        {
            if (Fails) throw new InvalidOperationException("the box cannot be shown");
            Shown.Add((title, message, type, callBack));
        }
    }
}
