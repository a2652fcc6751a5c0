using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common._evbevelControl;
using Common.Common;
using UICommon.Common;
using UICommon.Serialize;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace UIDesigner.Tests
{
    public class BehaviourTests : SceneTest
    {
        /// <summary>A 100 x 30 field whose text has 10 + 8 of horizontal padding; 14 pt text advances 7 a character.</summary>
        private static InputField Field()
        {
            var parent = UiObject("parent");
            parent.sizeDelta = new Vector2(400f, 300f);
            var rect = UiObject("field", parent, typeof(InputField));
            rect.sizeDelta = new Vector2(100f, 30f);
            var text = UiObject("Text", rect, typeof(Text));
            text.anchorMin = Vector2.zero;
            text.anchorMax = Vector2.one;
            // The offsets are exact whatever sizeDelta the text starts with: with anchors 0 to 1,
            // offsetMin (10, 5) and offsetMax (-8, -5) leave sizeDelta at (-18, -10), so the text
            // area is 82 x 20 inside the 100 x 30 field.
            text.offsetMin = new Vector2(10f, 5f);
            text.offsetMax = new Vector2(-8f, -5f);
            var field = rect.GetComponent<InputField>();
            field.textComponent = text.GetComponent<Text>();
            return field;
        }

        private static Vector2 Size(InputField field) => ((RectTransform)field.transform).rect.size;

        [Fact]
        public void InputFieldGrowsInWidthAndNeverBelowItsFirstSize()
        {
            var layout = new GameObject("layout").AddComponent<InputFieldAutoLayout>();
            var field = Field();
            var growth = new List<float>();
            layout.OnInputFieldWidthChanged.AddListener(growth.Add);
            layout.OnInputFieldHeightChanged.AddListener(growth.Add);
            // Init returns 1 when given no field and 0 once it has one.
            Assert.Equal(1, layout.Init(null, true, false));
            Assert.Equal(0, layout.Init(field, true, true));

            // 20 characters at 7 each are 140 wide, and 18 of padding makes 158, a growth of 58
            // from 100; the height stays 30.
            field.text = new string('a', 20);
            Assert.Equal(new Vector2(158f, 30f), Size(field));
            // Shorter and then empty text leave the width at 158 and raise no event.
            field.text = "abc";
            field.text = "";
            Assert.Equal(158f, Size(field).x);
            // 30 characters give 210 + 18 = 228, a growth of 70 from 158; both listeners share one
            // list, so exactly two width changes and no height change were raised.
            field.text = new string('a', 30);
            Assert.Equal(228f, Size(field).x);
            Assert.Equal(new[] { 58f, 70f }, growth);
        }

        [Fact]
        public void InputFieldGrowsInHeightWithWrappedText()
        {
            var layout = new GameObject("layout").AddComponent<InputFieldAutoLayout>();
            var field = Field();
            var growth = new List<float>();
            layout.OnInputFieldHeightChanged.AddListener(growth.Add);
            // Width layout off and height layout on, so the width stays 100 and only wrapped text
            // can change the field.
            layout.Init(field, false, true);

            field.text = "abc";
            Assert.Equal(new Vector2(100f, 30f), Size(field));
            // The growth is reported as 26, the rise from 30 to 56.
            field.text = new string('a', 30);
            Assert.Equal(new Vector2(100f, 56f), Size(field));
            Assert.Equal(new[] { 26f }, growth);
        }

        [Fact]
        public void InputFieldSetUpInTheEditorIsInitialisedAtStart()
        {
            var field = Field();
            var layout = field.gameObject.AddComponent<InputFieldAutoLayout>();
            // The private fields are set by reflection, as a component set up in the editor would
            // have them, and Init is never called, so the frame that follows must initialise the
            // layout before the text changes.
            typeof(InputFieldAutoLayout).GetField("_inputField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(layout, field);
            typeof(InputFieldAutoLayout).GetField("_widthAutoLayout", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(layout, true);
            EngineLoop.Frame();

            field.text = new string('a', 20);
            Assert.Equal(158f, Size(field).x);
        }

        [Fact]
        public void LifeCycleManagerRaisesStartAndDestroyThenForgetsListeners()
        {
            var go = new GameObject("hooked");
            var manager = go.AddComponent<ObjectLifeCycleManager>();
            var heard = new List<string>();
            manager.OnObjectStart.AddListener(() => heard.Add("start"));
            manager.OnObjectDestroy.AddListener(() => heard.Add("destroy"));
            // Two frames run, yet start is heard only once.
            EngineLoop.Frame();
            EngineLoop.Frame();
            // The destroy event is heard with no further frame, and invoking both events directly
            // afterwards adds nothing, so the listeners were removed on destruction.
            UnityEngine.Object.Destroy(go);
            manager.OnObjectStart.Invoke();
            manager.OnObjectDestroy.Invoke();
            Assert.Equal(new[] { "start", "destroy" }, heard);
        }

        [Fact]
        public void ObjectStatusTurnsPointerAndSelectEventsIntoEvents()
        {
            var go = new GameObject("status");
            var status = go.AddComponent<ObjectStatus>();
            var heard = new List<string>();
            // down and exit are kept to check which pointer data PointerEventData holds;
            // OnPointerDwon is the only event whose listener receives the data.
            PointerEventData down = new PointerEventData(null), exit = new PointerEventData(null);
            status.OnPointerDwon.AddListener(e => heard.Add(e == down ? "down" : "down?"));
            status.OnPointerUp.AddListener(() => heard.Add("up"));
            status.OnPointerEnter.AddListener(() => heard.Add("enter"));
            status.OnPointerExit.AddListener(() => heard.Add("exit"));
            status.OnSelect.AddListener(() => heard.Add("select"));
            status.OnDeselect.AddListener(() => heard.Add("deselect"));

            ExecuteEvents.Execute(go, down, ExecuteEvents.pointerDownHandler);
            Assert.Same(down, status.PointerEventData);
            ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.Execute(go, exit, ExecuteEvents.pointerExitHandler);
            ExecuteEvents.Execute(go, new BaseEventData(null), ExecuteEvents.selectHandler);
            ExecuteEvents.Execute(go, new BaseEventData(null), ExecuteEvents.deselectHandler);
            // Up and enter passed fresh data too, so holding exit shows each pointer event
            // replaces the stored data, while select and deselect, which carry BaseEventData,
            // leave it.
            Assert.Same(exit, status.PointerEventData);
            Assert.Equal(new[] { "down", "up", "enter", "exit", "select", "deselect" }, heard);

            // After destruction the events reach no listener, so the count stays at six.
            UnityEngine.Object.Destroy(go);
            status.OnPointerUp.Invoke();
            status.OnSelect.Invoke();
            Assert.Equal(6, heard.Count);
        }

        private static string[] Logged(System.Action frames)
        {
            // Console output is redirected into a buffer while frames runs; the finally restores
            // the real console even when a frame throws, so later tests do not keep writing into
            // this buffer.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                frames();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Lines are split on '\n' and trimmed, so '\r\n' endings leave no stray characters and
            // blank lines are not counted.
            return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
        }

        [Fact]
        public void RectTransformDetectorRaisesOneEventForEachChangedValue()
        {
            var target = UiObject("target");
            var detector = target.gameObject.AddComponent<RectTransformPropertyDetector>();
            // The detector targets its own GameObject by default.
            Assert.Same(target.gameObject, detector.Target);
            target.gameObject.AddComponent<RectTransformPropertyTest>().Detector = detector;
            // The first frame reports seven values, one line each; the following frame logs
            // nothing because nothing changed.
            Assert.Equal(7, Logged(() => EngineLoop.Frame()).Length);

            Assert.Empty(Logged(() => EngineLoop.Frame()));
            // With pivot 0.5 and sizeDelta 100 x 100, offsetMax is (1, 2) + (50, 50) = (51, 52)
            // and offsetMin is (1, 2) - (50, 50) = (-49, -48); the five lines are compared sorted
            // because their order is not fixed, and unchanged values give no line.
            target.anchoredPosition = new Vector2(1f, 2f);
            Assert.Equal(new[]
            {
                "OffsetMaxChanged:(51.0, 52.0)", "OffsetMinChanged:(-49.0, -48.0)", "AnchoredPositionChanged:(1.0, 2.0)",
                "AnchoredPosition3DChanged:(1.0, 2.0, 0.0)", "PositionChanged:(1.0, 2.0, 0.0)",
            }.OrderBy(l => l), Logged(() => EngineLoop.Frame()).OrderBy(l => l));

            var plain = new GameObject("plain");
            // Retargeting to a plain GameObject leaves no RectTransform to read, so after the move
            // only the position is reported.
            detector.Target = plain;
            Assert.Null(detector.TargetRectTransform);
            plain.transform.localPosition = new Vector3(3f, 0f, 0f);
            Assert.Equal(new[] { "PositionChanged:(3.0, 0.0, 0.0)" }, Logged(() => EngineLoop.Frame()));
        }

        [Fact]
        public void TransformDetectorLogsChangesOnly()
        {
            var go = new GameObject("moved");
            var detector = go.AddComponent<TransformPropertyDetector>();
            go.AddComponent<TransformPropertyTest>().Detector = detector;
            // On the first frame only the scale (1, 1, 1) is logged; the zero position and
            // rotation give no line.
            Assert.Equal(new[] { "ScaleChanged:(1.0, 1.0, 1.0)" }, Logged(() => EngineLoop.Frame()));
            go.transform.localPosition = new Vector3(1f, 2f, 0f);
            go.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
            // Rotation is logged before position, and the next frame, with no change, logs
            // nothing.
            Assert.Equal(new[] { "RotationChanged:(0.0, 0.0, 90.0)", "PositionChanged:(1.0, 2.0, 0.0)" }, Logged(() => EngineLoop.Frame()));
            Assert.Empty(Logged(() => EngineLoop.Frame()));
        }

        private static void Near(Vector2 expected, Vector2 actual)
        {
            // Three decimal places, because moving anchors and pivot in place recomputes position
            // and size in floats.
            Assert.Equal(expected.x, actual.x, 3);
            Assert.Equal(expected.y, actual.y, 3);
        }

        [Fact]
        public void RectTransformTestsSetAnchorsAndPivotInPlace()
        {
            var parent = UiObject("parent");
            parent.sizeDelta = new Vector2(400f, 300f);
            var rt = UiObject("rt", parent, typeof(RectTransformTests));
            rt.anchoredPosition = new Vector2(30f, -20f);
            rt.sizeDelta = new Vector2(120f, 60f);
            var tests = rt.GetComponent<RectTransformTests>();
            tests.Anchors = new Vector4(0.1f, 0.2f, 0.9f, 0.8f);
            tests.Pivot = new Vector2(0f, 1f);
            // Corners in the parent's space are the pivot's local position plus the rect's edges,
            // which are relative to the pivot. With a 400 x 300 parent and centred anchors and
            // pivot, localPosition is (30, -20) and rect is (-60, -30, 120, 60), so the corners
            // start at (-30, -50) and (90, 10).
            Vector2 Min() => (Vector2)rt.localPosition + new Vector2(rt.rect.xMin, rt.rect.yMin);
            Vector2 Max() => (Vector2)rt.localPosition + new Vector2(rt.rect.xMax, rt.rect.yMax);
            Vector2 min = Min(), max = Max();

            // SetAnchors applies Anchors as (min x, min y, max x, max y) and SetPivot applies
            // Pivot, each keeping both corners in place.
            tests.SetAnchors();
            Assert.True(rt.anchorMin == new Vector2(0.1f, 0.2f) && rt.anchorMax == new Vector2(0.9f, 0.8f));
            Near(min, Min());
            Near(max, Max());
            tests.SetPivot();
            Assert.Equal(new Vector2(0f, 1f), rt.pivot);
            Near(min, Min());
            Near(max, Max());

            // SetAnchors on an object without a RectTransform must not throw.
            new GameObject("plain").AddComponent<RectTransformTests>().SetAnchors();
        }

        [Fact]
        public void TreeNodeKeepsItsIndexRules()
        {
            var root = new TreeNode<string>("root");
            TreeNode<string> a = new TreeNode<string>("a"), b = new TreeNode<string>("b"), c = new TreeNode<string>("c");
            // IndexOf gives -1 for a node that is not a child.
            Assert.Equal(-1, root.IndexOf(a));
            Assert.Same(a, root.AddNode(a));
            // Adding a node that is already a child, alone or inside a list, is skipped, so a and
            // b make two children.
            root.AddNode(a);
            root.AddNode(new List<TreeNode<string>> { b, a });
            Assert.Equal(2, root.ChildrenCount);
            Assert.Throws<ArgumentNullException>(() => root.AddNode((TreeNode<string>)null));

            // An insert index past the end puts the node last, so c lands at 2, but a negative
            // index throws.
            root.InsertNode(c, 99);
            Assert.Equal(2, root.IndexOf(c));
            var first = new TreeNode<string>("first");
            root.InsertNode(first, 0);
            Assert.Equal(0, root.IndexOf(first));
            Assert.Throws<IndexOutOfRangeException>(() => root.InsertNode(new TreeNode<string>("x"), -1));

            // Before the move the order is first, a, b, c. Unlike InsertNode, MoveNode does not
            // clamp: index 4 with four children throws, and so does moving a node that is not a
            // child.
            root.MoveNode(c, 0);
            Assert.Equal(new[] { "c", "first", "a", "b" }, root.Childrens.Select(n => n.Value));
            Assert.Throws<IndexOutOfRangeException>(() => root.MoveNode(c, 4));
            Assert.ThrowsAny<Exception>(() => root.MoveNode(new TreeNode<string>("stranger"), 0));

            root.Remove(first);
            Assert.Equal(-1, root.IndexOf(first));
            root.RemoveAll();
            Assert.Equal(0, root.ChildrenCount);
        }

        [Fact]
        public void TreeNodeWalksDownPreOrderAndUpToTheTop()
        {
            var root = new TreeNode<string>("root");
            var a = root.AddNode(new TreeNode<string>("a"));
            var aa = a.AddNode(new TreeNode<string>("aa"));
            root.AddNode(new TreeNode<string>("b"));
            var down = new List<string>();
            var up = new List<string>();

            // Recursive visits the descendants of the node it is given, each parent before its
            // children, but not that node itself.
            root.Recursive(root, n => down.Add(n.Value));
            // RecursiveParent walks from the given node's parent up to the top, without the node
            // itself.
            root.RecursiveParent(aa, n => up.Add(n.Value));

            Assert.Equal(new[] { "a", "aa", "b" }, down);
            Assert.Equal(new[] { "a", "root" }, up);
        }

        private class Counted : UIComponent
        {
            public int Count;

            public override void Initialize()
            {
                // Count rises only past the IsInitialized guard, so it stays at 1 as long as the
                // first Initialize sets that flag.
                if (IsInitialized) return;
                base.Initialize();
                Count++;
            }
        }

        private class Card : UICardElement
        {
            /// <summary>
            /// Null until ChangeDisplay is called, then the last state it was given.
            /// </summary>
            public bool? Selected;

            public override void ChangeDisplay(bool selected) => Selected = selected;
        }

        [Fact]
        public void InitializeComponentReachesEveryComponentOnce()
        {
            var root = new GameObject("root").AddComponent<Counted>();
            var child = new GameObject("child").AddComponent<Counted>();
            child.transform.SetParent(root.transform);
            var grandChild = new GameObject("grandChild").AddComponent<Counted>();
            grandChild.transform.SetParent(child.transform);

            // Two passes from the root reach the child and grandchild through the hierarchy, and
            // each is expected to be initialised once.
            root.InitializeComponent(root.gameObject);
            root.InitializeComponent(root.gameObject);

            Assert.Equal(new[] { 1, 1, 1 }, new[] { root.Count, child.Count, grandChild.Count });
        }

        [Fact]
        public void ClickingACardSelectsItInItsList()
        {
            var list = new GameObject("list").AddComponent<UIList>();
            var cards = Enumerable.Range(0, 3).Select(i =>
            {
                var card = new GameObject("card" + i, typeof(Button)).AddComponent<Card>();
                card.transform.SetParent(list.transform);
                return card;
            }).ToList();
            list.InitializeComponent(list.gameObject);
            var clicked = new List<int>();
            cards[1].onClickAction = clicked.Add;

            // Clicking card 1 shows it selected and its two siblings unselected, passes index 1 to
            // onClickAction, and the cards keep the indices 0 to 2 of their child order.
            ExecuteEvents.Execute(cards[1].gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);

            Assert.Equal(new bool?[] { false, true, false }, cards.Select(c => c.Selected));
            Assert.Equal(new[] { 1 }, clicked);
            Assert.Equal(new[] { 0, 1, 2 }, cards.Select(c => c.Index));
        }

        [Fact]
        public void UIDefaultValueBuildsEngineValues()
        {
            // Vector2 takes the first two numbers and ignores the third; Quaternion with no
            // numbers gives the identity (0, 0, 0, 1); Color with two numbers fills blue with 0
            // and alpha with 1; plain values pass through unchanged, and Rect is refused with
            // NotSupportedException.
            Assert.Equal(new Vector2(1f, 2f), new UIDefaultValueAttribute(typeof(Vector2), 1f, 2f, 3f).Value);
            Assert.Equal(new Vector3(1f, 2f, 3f), new UIDefaultValueAttribute(typeof(Vector3), 1f, 2f, 3f).Value);
            Assert.Equal(new Quaternion(0f, 0f, 0f, 1f), new UIDefaultValueAttribute(typeof(Quaternion)).Value);
            Assert.Equal(new Color(0.5f, 0.25f, 0f, 1f), new UIDefaultValueAttribute(typeof(Color), 0.5f, 0.25f).Value);
            Assert.Equal(5, new UIDefaultValueAttribute(5).Value);
            Assert.Equal("text", new UIDefaultValueAttribute("text").Value);
            Assert.Throws<NotSupportedException>(() => new UIDefaultValueAttribute(typeof(Rect), 1f));
        }
    }
}
