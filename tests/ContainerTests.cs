/*
 * Checks what the shared Autofac container from DependencyInjection.Container hands back. It
 * covers which services are single shared instances and which are built anew on each resolve, the
 * runtime-mode change event, the control-handler stack, the JSON property filters and the keyed
 * inspector editors. Every test resolves from the one static container, so a test that touches
 * shared state clears it first or undoes its subscription in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Common;
using Common._evbevelControl;
using Common._evbevelControl.Components;
using Common.Serialize;
using UICommon.Fonts;
using UICommon.ResourcePath;
using UICommon.ResourcesLoader;
using UICommon.UI;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace UIDesigner.Tests
{
    public class ContainerTests : SceneTest
    {
        /// <summary>
        /// Read on every use rather than cached, so it returns whatever container
        /// DependencyInjection holds at that moment.
        /// </summary>
        private static IContainer Container => DependencyInjection.Container;

        [Fact]
        public void RuntimeRaisesModeChangesOnce()
        {
            var runtime = Container.Resolve<IRuntime>();
            // The runtime must be a single shared instance, which is why the handler below has to
            // be removed again.
            Assert.Same(runtime, Container.Resolve<IRuntime>());
            var heard = new List<RuntimeMode>();
            runtime.RuntimeContextChangedEvent += heard.Add;
            try
            {
                // Picks the mode that differs from the current one, so the first assignment is a
                // real change whatever mode an earlier test left.
                var next = runtime.Mode == RuntimeMode.Play ? RuntimeMode.Edit : RuntimeMode.Play;
                runtime.Mode = next;
                // Assigning the same mode a second time must not raise the event again, so the
                // expected list holds next only once.
                runtime.Mode = next;
                Assert.Equal(new[] { next }, heard);
            }
            finally
            {
                // The runtime outlives this test, so a handler left attached would keep appending
                // to this list during later tests.
                runtime.RuntimeContextChangedEvent -= heard.Add;
            }
        }

        [Fact]
        public void ControlListHandlerManagerIsOneSharedStack()
        {
            var manager = Container.Resolve<IControlListHandlerManager>();
            Assert.Same(manager, Container.Resolve<IControlListHandlerManager>());
            // The manager is shared across tests, so anything another test pushed is cleared
            // before counting.
            manager.Clear();
            var first = new GameObject("a").AddComponent<Control>();
            var second = new GameObject("b").AddComponent<Control>();
            manager.Push(first);
            manager.Push(second);
            Assert.Equal(2, manager.Count);
            // Last in, first out: Peek returns the top without removing it, then two Pops return
            // second and first.
            Assert.Same(second, manager.Peek());
            Assert.Same(second, manager.Pop());
            Assert.Same(first, manager.Pop());
            Assert.Throws<ArgumentNullException>(() => manager.Push(null));
            // On an empty stack Peek only has to throw some exception, while Pop must throw
            // InvalidOperationException in particular.
            Assert.ThrowsAny<Exception>(() => manager.Peek());
            Assert.Throws<InvalidOperationException>(() => manager.Pop());
            manager.Push(first);
            manager.Clear();
            Assert.Equal(0, manager.Count);
        }

        /// <summary>
        /// A MonoBehaviour with one field of its own, so the filters' handling of inherited Unity
        /// members can be told apart from user data.
        /// </summary>
        public class Panel : MonoBehaviour
        {
            public int Width;
        }

        /// <summary>
        /// An empty UnityEvent subclass; the filters are expected to leave out any member name on
        /// such a type.
        /// </summary>
        public class Clicked : UnityEvent
        {
        }

        /// <summary>
        /// Keeps, in their given order, the names that at least one filter would drop for type,
        /// counting only filters whose CanFilter(type) is true. For Panel with gameObject,
        /// transform, enabled and Width, the result is the first three.
        /// </summary>
        private static string[] LeftOut(Type type, params string[] names)
        {
            var filters = Container.Resolve<IEnumerable<IJsonPropertyFilter>>().Where(f => f.CanFilter(type)).ToList();
            return names.Where(name => filters.Any(f => f.Filter(name))).ToArray();
        }

        [Fact]
        public void JsonFiltersLeaveOutMembersByType()
        {
            // Exactly six filter implementations are expected to be registered.
            Assert.Equal(6, Container.Resolve<IEnumerable<IJsonPropertyFilter>>().Count());
            Assert.Equal(new[] { "gameObject", "transform", "enabled" }, LeftOut(typeof(Panel), "gameObject", "transform", "enabled", "Width"));
            Assert.Equal(new[] { "Anything" }, LeftOut(typeof(Clicked), "Anything"));
            Assert.Equal(new[] { "SizeChangedEvent", "ScaleChangedEvent" }, LeftOut(typeof(ControlTransform), "SizeChangedEvent", "ScaleChangedEvent", "Position"));
            Assert.Equal(new[] { "UseStageEditor", "Is3dpControl", "SceneNodeControl", "controlTransform" },
                LeftOut(typeof(Control), "UseStageEditor", "Is3dpControl", "SceneNodeControl", "controlTransform", "Data"));
            // No filter applies to string, so nothing is dropped.
            Assert.Empty(LeftOut(typeof(string), "Length"));
        }

        [Fact]
        public void ServicesResolve()
        {
            Assert.NotNull(Container.Resolve<IResourcePath>());
            Assert.Same(Container.Resolve<IRuntimeResourceLoader>(), Container.Resolve<IRuntimeResourceLoader>());
            // The runtime loader is shared, while each resolve of the editor loader yields a new
            // object.
            Assert.NotSame(Container.Resolve<IEditorResourceLoader>(), Container.Resolve<IEditorResourceLoader>());
            Assert.NotNull(Container.Resolve<IRuntimeStage>());
            Assert.NotNull(Container.Resolve<IFontManager>());
            // Editors are keyed by their type name; the literal key and the nameof keys have the
            // same form.
            Assert.IsType<RectTransformEditor>(Container.ResolveKeyed<IEditor>("RectTransformEditor"));
            Assert.IsType<URectTransformEditor>(Container.ResolveKeyed<IEditor>(nameof(URectTransformEditor)));
            Assert.IsType<UTransformEditor>(Container.ResolveKeyed<IEditor>(nameof(UTransformEditor)));
        }
    }
}
