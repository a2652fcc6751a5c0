/*
 * Drives the inspector panels that editors build for a UI element. Each test types into input
 * fields, sends pointer events and steps frames with EngineLoop.Frame, then checks both the
 * element and the text shown back. Typing writes the element at once. Changes made on the element
 * itself, or announced through the event aggregator, reach the fields either when the event
 * arrives or on a later frame. The last tests cover the control helpers (type lookup, child lists,
 * runtime contexts by mode), the Control members kept on its GameObject, and an example program
 * whose console output is checked. The small types at the end give the runtime-context lookup
 * something registered under a control name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Common;
using Common._evbevelControl;
using Common.Common;
using Common._evbevelControl.Components;
using Common.Events;
using Tomato.Events;
using UICommon._evbevelControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace UIDesigner.Tests
{
    public class InspectorTests : SceneTest
    {
        /// <summary>
        /// Resolved from the shared container on each access; subscriptions made through it outlive
        /// the test unless removed.
        /// </summary>
        private static IEventAggregator Events => DependencyInjection.Container.Resolve<IEventAggregator>();

        /// <summary>
        /// Makes a new 800 by 600 stage canvas and one element under it on each call, so no two
        /// tests share an element.
        /// </summary>
        private static RectTransform Element()
        {
            // The stage size matters for any value that depends on the parent rect, such as the
            // offsets checked below.
            var stage = UiObject("Stage", null, typeof(Canvas));
            stage.sizeDelta = new Vector2(800f, 600f);
            return UiObject("Element", stage, typeof(Control), typeof(ControlTransform), typeof(URectTransform), typeof(UTransform));
        }

        /// <summary>
        /// Looks up a field by its slash-separated path under the panel.
        /// </summary>
        private static InputField Field(GameObject panel, string path) => panel.transform.Find(path).GetComponent<InputField>();

        /// <summary>
        /// Sends a click straight to target through ExecuteEvents, with event data not tied to any
        /// EventSystem.
        /// </summary>
        private static void Click(GameObject target) => ExecuteEvents.Execute(target, new PointerEventData(null), ExecuteEvents.pointerClickHandler);

        /// <summary>The rect's lower-left corner in its parent: what the smart setters keep.</summary>
        private static Vector2 Corner(RectTransform rt) => (Vector2)rt.localPosition + new Vector2(rt.rect.xMin, rt.rect.yMin);

        [Fact]
        public void GetEditorsGivesTheEditorOfEachComponent()
        {
            var element = Element();
            var control = element.GetComponent<Control>();

            // Three editors are expected, one per editable component, each bound to the same
            // control.
            var editors = control.GetEditors();

            Assert.Equal(3, editors.Count);
            Assert.Same(element.GetComponent<ControlTransform>(), Assert.Single(editors.OfType<RectTransformEditor>()).Target);
            Assert.Same(element.GetComponent<URectTransform>(), Assert.Single(editors.OfType<URectTransformEditor>()).Target);
            // GetComponents<UTransform>() yields two matches on this element, and the transform
            // editor must target the second.
            Assert.Same(element.GetComponents<UTransform>()[1], Assert.Single(editors.OfType<UTransformEditor>()).Target);
            Assert.All(editors, e => Assert.Same(control, e._evbeVelControl));
        }

        [Fact]
        public void LayoutPanelShowsAndEditsTheElement()
        {
            var element = Element();
            element.anchoredPosition = new Vector2(10f, 20f);
            element.sizeDelta = new Vector2(120f, 40f);
            var editor = new RectTransformEditor { Target = element.GetComponent<ControlTransform>() };

            // The panel is filled as soon as it is built. Worked offset: offsetMin.x =
            // anchoredPosition.x − sizeDelta.x × pivot.x = 10 − 120 × 0.5 = −50.
            var panel = editor.CreateInspectorGui();
            Assert.Equal("10", Field(panel, "Position/Horizontal/X").text);
            Assert.Equal("120", Field(panel, "Size/Horizontal/Width").text);
            Assert.Equal("0.5", Field(panel, "Pivot/Horizontal/Y").text);
            Assert.Equal("-50", Field(panel, "AnchorOffsetMin/Horizontal/X").text);
            EngineLoop.Frame();

            // Assigning text writes the element at once; the assertions come directly after, with
            // no frame in between.
            Field(panel, "Size/Horizontal/Width").text = "200";
            Assert.Equal(new Vector2(200f, 40f), element.sizeDelta);
            var corner = Corner(element);
            // Changing an anchor goes through a setter that keeps the rect's lower-left corner
            // where it was.
            Field(panel, "AnchorMin/Horizontal/X").text = "0";
            Assert.Equal(0f, element.anchorMin.x);
            Assert.Equal(corner, Corner(element));

            // Text that does not parse writes 0, and the field only shows the cleaned value once
            // editing ends.
            Field(panel, "Position/Horizontal/Y").text = "abc";
            Assert.Equal(0f, element.localPosition.y);
            Field(panel, "Position/Horizontal/Y").DeactivateInputField();
            Assert.Equal("0", Field(panel, "Position/Horizontal/Y").text);
            // The offset field has to show offsetMin.x formatted with the invariant culture.
            Assert.Equal(element.offsetMin.x.ToString(System.Globalization.CultureInfo.InvariantCulture), Field(panel, "AnchorOffsetMin/Horizontal/X").text);

            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // A culture whose decimal separator is a comma; "0.25" must still parse as a quarter,
            // so parsing does not follow the current culture. The old culture is restored in
            // finally because it is process-wide.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { Field(panel, "Pivot/Horizontal/X").text = "0.25"; }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal(0.25f, element.pivot.x);

            // A plain GameObject with a ControlTransform and no RectTransform; setting its width
            // must update SizeDelta and pass the new size to SizeChangedEvent.
            var text3D = new GameObject("Text3D", typeof(ControlTransform)).GetComponent<ControlTransform>();
            var sized = Vector2.zero;
            text3D.SizeChangedEvent = (go, size) => sized = size;
            var textPanel = new RectTransformEditor { Target = text3D }.CreateInspectorGui();
            EngineLoop.Frame();
            Field(textPanel, "Size/Horizontal/Width").text = "50";
            Assert.Equal(new Vector2(50f, 0f), text3D.SizeDelta);
            Assert.Equal(new Vector2(50f, 0f), sized);

            editor.Destroy();
            // Checked with == because Unity's overloaded equality reports a destroyed object as
            // null, while the C# reference itself is not null.
            Assert.True(panel == null);
        }

        [Fact]
        public void LayoutPanelFollowsEditorEventsForItsElementWhileEnabled()
        {
            var element = Element();
            var other = Element();
            var panel = new RectTransformEditor { Target = element.GetComponent<ControlTransform>() }.CreateInspectorGui();
            EngineLoop.Frame();
            var update = Events.GetEvent<EditorAttributeUpdateEvent>();
            // Builds an update payload for target with position (7, 8, 9) and unit scale.
            EditorAttributeUdpateParamer Moved(GameObject target) => new EditorAttributeUdpateParamer { Target = target, Position = new Vector3(7f, 8f, 9f), Scale = Vector3.one };

            // An update for another object must leave this panel alone.
            update.Publish(Moved(other.gameObject));
            Assert.Equal("0", Field(panel, "Position/Horizontal/X").text);
            update.Publish(Moved(element.gameObject));
            Assert.Equal("7", Field(panel, "Position/Horizontal/X").text);
            Assert.Equal("9", Field(panel, "Position/Horizontal/Z").text);

            // A size-change event does not refresh at once: the field still shows the earlier
            // width until the next frame.
            element.sizeDelta = new Vector2(300f, 50f);
            Events.GetEvent<ControlSizeChangeEvent>().Publish(element.GetComponent<Control>());
            Assert.Equal("100", Field(panel, "Size/Horizontal/Width").text);
            EngineLoop.Frame();
            Assert.Equal("300", Field(panel, "Size/Horizontal/Width").text);

            // With the inspector component disabled, neither events nor frames refresh the fields,
            // so the width stays at 300.
            panel.GetComponent<RectTransformInspector>().enabled = false;
            element.sizeDelta = new Vector2(60f, 50f);
            Events.GetEvent<ControlSizeChangeEvent>().Publish(element.GetComponent<Control>());
            update.Publish(Moved(element.gameObject) );
            EngineLoop.Frame();
            Assert.Equal("300", Field(panel, "Size/Horizontal/Width").text);
        }

        [Fact]
        public void AnchorPresetsApplyAPresetAndHideOnTheBackdrop()
        {
            var element = Element();
            element.anchoredPosition = new Vector2(30f, -10f);
            var editor = new RectTransformEditor { Target = element.GetComponent<ControlTransform>() };
            var panel = editor.CreateInspectorGui();
            // OnInspectorGui is called once by hand before the first frame.
            editor.OnInspectorGui();
            EngineLoop.Frame();
            var button = panel.transform.Find("AnchorPresets/Button");
            var popup = panel.transform.Find("AnchorPresets/RectTransformSetter").gameObject;
            // The preset popup starts hidden and carries exactly one setter behaviour.
            Assert.False(popup.activeSelf);
            Assert.Single(popup.GetComponents<OwnBuilt.UI.Extension.RectTransformSetterBehavior>());

            Click(button.gameObject);
            Assert.True(popup.activeSelf);
            var corner = Corner(element);
            var preset = popup.transform.Find("StretchStretch");
            // The StretchStretch preset sets the anchors to the full range while keeping the
            // rect's lower-left corner in place.
            Click(preset.gameObject);

            Assert.Equal(Vector2.zero, element.anchorMin);
            Assert.Equal(Vector2.one, element.anchorMax);
            Assert.Equal(corner, Corner(element));
            // Unlike label changes in the rect panel, this field refreshes straight after the
            // preset is applied.
            Assert.Equal("1", Field(panel, "AnchorMax/Horizontal/X").text);
            // The preset button takes over the chosen preset's sprite and shows its name.
            Assert.Same(preset.GetComponent<Image>().sprite, button.GetComponent<Image>().sprite);
            Assert.Equal("StretchStretch", button.GetComponentInChildren<Text>().text);

            // A pointer-down on the popup object itself acts as a backdrop press and hides it.
            ExecuteEvents.Execute(popup, new PointerEventData(null), ExecuteEvents.pointerDownHandler);
            Assert.False(popup.activeSelf);
        }

        [Fact]
        public void TransformPanelEditsAndFollowsTheObject()
        {
            var element = Element();
            var editor = new UTransformEditor { Target = element.GetComponent<UTransform>() };
            var panel = editor.CreateInspectorGui();
            EngineLoop.Frame();
            Assert.Equal("1", Field(panel, "Scale/Horizontal/Y").text);

            Field(panel, "Scale/Horizontal/Y").text = "2";
            Field(panel, "Position/Horizontal/X").text = "15";
            Assert.Equal(new Vector3(1f, 2f, 1f), element.localScale);
            Assert.Equal(15f, element.localPosition.x);

            element.localEulerAngles = new Vector3(0f, 0f, 45f);
            // Changing rotation on the object updates the field only on the next frame, not at
            // once.
            Assert.Equal("0", Field(panel, "Rotation/Horizontal/Z").text);
            EngineLoop.Frame();
            Assert.Equal("45", Field(panel, "Rotation/Horizontal/Z").text);
            Assert.Equal(new Vector3(0f, 0f, 45f), element.localEulerAngles);

            // While the editor lives, it keeps a TransformPropertyDetector on the object; Destroy
            // removes it again.
            Assert.NotNull(element.GetComponent<TransformPropertyDetector>());
            editor.Destroy();
            Assert.Null(element.GetComponent<TransformPropertyDetector>());
        }

        /// <summary>
        /// Maps each label text the rect panel can show to the value that field stands for. Two
        /// entries negate offsetMax, so a positive entry means an inset: offsetMax.x = −11 reads as
        /// 11.
        /// </summary>
        private static readonly Dictionary<string, Func<RectTransform, float>> Meaning = new Dictionary<string, Func<RectTransform, float>>
        {
            { "位置 X", rt => rt.anchoredPosition3D.x },
            { "位置 Y", rt => rt.anchoredPosition3D.y },
            { "宽", rt => rt.sizeDelta.x },
            { "高", rt => rt.sizeDelta.y },
            { "左", rt => rt.offsetMin.x },
            { "右", rt => -rt.offsetMax.x },
            { "顶", rt => -rt.offsetMax.y },
            { "底", rt => rt.offsetMin.y },
        };

        /// <summary>
        /// Builds a fresh element with its rect-transform panel and steps one frame, so the panel
        /// is filled before the test reads it.
        /// </summary>
        private static (GameObject panel, RectTransform element) RectPanel()
        {
            var element = Element();
            var panel = new URectTransformEditor { Target = element.GetComponent<URectTransform>() }.CreateInspectorGui();
            EngineLoop.Frame();
            return (panel, element);
        }

        /// <summary>
        /// Reads the caption shown beside a field under the H/Horizontal group.
        /// </summary>
        private static string Label(GameObject panel, string field) => panel.transform.Find("H/Horizontal/" + field + "/Label").GetComponent<Text>().text;

        /// <summary>
        /// Per axis, equal anchors show a position and a size, while stretched anchors show the two
        /// edge insets. H1/1 and H2/4 follow the x axis; H1/2 and H2/5 follow the y axis.
        /// </summary>
        [Theory]
        [InlineData(0.5f, 0.5f, 0.5f, 0.5f, "位置 X,位置 Y,宽,高")]
        [InlineData(0f, 0.5f, 1f, 0.5f, "左,位置 Y,右,高")]
        [InlineData(0.5f, 0f, 0.5f, 1f, "位置 X,顶,宽,底")]
        [InlineData(0f, 0f, 1f, 1f, "左,顶,右,底")]
        public void RectPanelFieldsFollowTheAnchorMode(float minX, float minY, float maxX, float maxY, string labels)
        {
            var (panel, element) = RectPanel();
            element.anchorMin = new Vector2(minX, minY);
            element.anchorMax = new Vector2(maxX, maxY);
            // The captions change only after a frame, so one is stepped before reading them.
            EngineLoop.Frame();

            var fields = new[] { "H1/1", "H1/2", "H2/4", "H2/5" };
            Assert.Equal(labels, string.Join(",", fields.Select(f => Label(panel, f))));
            for (int i = 0; i < fields.Length; i++)
            {
                // Each field first has to show its value formatted through Tools.ToString with the
                // default format.
                Assert.Equal(Tools.ToString(Meaning[Label(panel, fields[i])](element), Tools.DefaultStringFormat), Field(panel, "H/Horizontal/" + fields[i]).text);
                // Typing 11 + i into field i must write that value back, within three decimal
                // places, to whatever the field's caption says it stands for.
                Field(panel, "H/Horizontal/" + fields[i]).text = (11 + i).ToString();
                Assert.Equal(11 + i, Meaning[Label(panel, fields[i])](element), 3);
            }
            // H1/3 edits the z of anchoredPosition3D; text that does not parse, such as "4e",
            // writes 0.
            Field(panel, "H/Horizontal/H1/3").text = "-4.5";
            Assert.Equal(-4.5f, element.anchoredPosition3D.z);
            Field(panel, "H/Horizontal/H1/3").text = "4e";
            Assert.Equal(0f, element.anchoredPosition3D.z);
        }

        [Fact]
        public void RectPanelAnchorsAndPivotGoThroughSmartSettersUnlessInRMode()
        {
            var (panel, element) = RectPanel();
            var pivots = new List<RectTransform>();
            // The aggregator is shared, so the subscription is removed in finally.
            Events.GetEvent<ControlPivotChangedEvent>().Subscribe(pivots.Add);
            try
            {
                var corner = Corner(element);
                // The pivot also goes through a corner-keeping setter, and raises one
                // pivot-changed event carrying the element.
                Field(panel, "Pivot/Horizontal/X").text = "0";
                Field(panel, "AnchorMax/Horizontal/Y").text = "1";
                Assert.Equal(new Vector2(0f, 0.5f), element.pivot);
                Assert.Equal(1f, element.anchorMax.y);
                Assert.Equal(corner, Corner(element));
                Assert.Same(element, Assert.Single(pivots));

                // Turning this toggle on switches to direct writes: anchors and pivot change,
                // while anchoredPosition stays as it was instead of the corner.
                panel.transform.Find("H/Horizontal/H2/Z").GetComponent<Toggle>().isOn = true;
                var position = element.anchoredPosition;
                Field(panel, "AnchorMin/Horizontal/X").text = "0.25";
                Field(panel, "Pivot/Horizontal/Y").text = "1";
                Assert.Equal(new Vector2(0.25f, 0.5f), element.anchorMin);
                Assert.Equal(new Vector2(0f, 1f), element.pivot);
                Assert.Equal(position, element.anchoredPosition);
                // The pivot event is still raised in this mode, bringing the count to two.
                Assert.Equal(2, pivots.Count);
            }
            finally
            {
                Events.GetEvent<ControlPivotChangedEvent>().Unsubscribe(pivots.Add);
            }
        }

        [Fact]
        public void RectPanelPresetsRelabelAfterTheNextFrame()
        {
            var (panel, element) = RectPanel();
            // In this panel, clicking the preset button object opens the setter nested beneath it.
            var button = panel.transform.Find("H/AnchorPresets").gameObject;
            Click(button);
            Click(panel.transform.Find("H/AnchorPresets/RectTransformSetter/StretchStretch").gameObject);
            Assert.Equal(Vector2.one, element.anchorMax);
            Assert.Equal("StretchStretch", button.GetComponentInChildren<Text>().text);

            // Anchor values and button text change at once, but the captions only after the next
            // frame.
            EngineLoop.Frame();
            Assert.Equal("左", Label(panel, "H1/1"));
            Assert.Equal("1", Field(panel, "AnchorMax/Horizontal/X").text);
        }

        [Fact]
        public void ControlUtilityFindsControlsAndTheirRuntimeContext()
        {
            var root = new GameObject("root");
            var plain = root.AddComponent<PlainControl>();
            // With only PlainControl on the object, its own type name is returned.
            Assert.Equal("PlainControl", plain.GetControlType());
            Assert.False(plain.IsIn3DpControl());
            var slider = root.AddComponent<Slider3dp>();
            // The answers depend on the controls on the same GameObject and not on plain alone:
            // once a Slider3dp is added, plain reports that type.
            Assert.Equal("Slider3dp", plain.GetControlType());
            Assert.True(plain.IsIn3DpControl());
            Assert.Same(slider, root.Get3DpControl<IControl>());
            var child = new GameObject("child").AddComponent<Slider3dp>();
            child.transform.SetParent(root.transform);
            new GameObject("hidden").AddComponent<Slider3dp>().transform.SetParent(child.transform);
            child.transform.GetChild(0).gameObject.SetActive(false);
            // The inactive grandchild is left out of both lists. Only GetAllControls includes
            // plain.
            Assert.Equal(new IControl[] { slider, child }, root.GetControls());
            Assert.Equal(new IControl[] { plain, slider, child }, root.GetAllControls());

            var runtime = DependencyInjection.Container.Resolve<IRuntime>();
            var mode = runtime.Mode;
            try
            {
                // The context type is found by the control's type name under the current mode and
                // given the control and its GameObject. A control with none registered, or a null
                // control, yields null.
                runtime.Mode = RuntimeMode.Edit;
                var edit = Assert.IsType<SliderEditContext>(child.GetRuntimeContext());
                Assert.Same(child, edit.Target);
                Assert.Same(child.gameObject, edit.gameObject);
                runtime.Mode = RuntimeMode.Play;
                Assert.IsType<SliderPlayContext>(child.GetRuntimeContext());
                Assert.Null(new GameObject("lone").AddComponent<PlainControl>().GetRuntimeContext());
                Assert.Null(((IControl)null).GetRuntimeContext());
            }
            finally
            {
                // The runtime is shared, so the original mode is restored whatever happens.
                runtime.Mode = mode;
            }
        }

        [Fact]
        public void ControlHoldsItsChildrenNameAndOpacityOnItsObject()
        {
            var parent = new GameObject("parent").AddComponent<Control>();
            var child = new GameObject("child").AddComponent<Control>();
            var names = new List<string>();
            child.NameChangedEvent += names.Add;
            // Assigning the name the object already has raises nothing; only the rename is heard.
            child.Name = "child";
            child.Name = "renamed";
            Assert.Equal(new[] { "renamed" }, names);

            Assert.True(parent.AddChild(child));
            parent.AddChild(new GameObject("second").AddComponent<Control>());
            Assert.Same(parent.transform, child.transform.parent);
            // LayerIndex sets the sibling position: child moves from index 0 to 1, behind the
            // control added second.
            child.LayerIndex = 1;
            Assert.Equal("renamed", parent.transform.GetChild(1).name);
            // Opacity is kept on a CanvasGroup on the control's object.
            child.Alpha = 0.25f;
            Assert.Equal(0.25f, child.GetComponent<CanvasGroup>().alpha);

            // Removing a control from something that is not its parent leaves it where it is.
            new GameObject("other").AddComponent<Control>().RemoveChild(child);
            Assert.Same(parent.transform, child.transform.parent);
            parent.RemoveChild(child);
            Assert.Null(child.transform.parent);
        }

        [Fact]
        public void ExampleTypesIntoThePanels()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured to check the example's printout, and the original writer
            // is restored in finally.
            Console.SetOut(output);
            try
            {
                // Runs the example assembly's entry point with an empty argument array.
                System.Reflection.Assembly.Load("InspectorExample").EntryPoint.Invoke(null, new object[] { Array.Empty<string>() });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("after: anchoredPosition (-85.0, 0.0), size (240.0, 100.0), pivot (0.0, 0.5)", output.ToString());
        }
    }

    public class PlainControl : Control
    {
        /// <summary>
        /// Reports itself as not a 3dp control.
        /// </summary>
        public override bool Is3dpControl => false;
    }

    /// <summary>
    /// Adds nothing; only its type name matters, as the key for the contexts below.
    /// </summary>
    public class Slider3dp : Control
    {
    }

    /// <summary>
    /// Registered as the edit-mode context under the Slider3dp key.
    /// </summary>
    [Register(typeof(IEditRuntimeContext), nameof(Slider3dp))]
    public class SliderEditContext : IEditRuntimeContext
    {
        public object Target { get; set; }
        public GameObject gameObject { get; set; }
        public void Run() { }
        public void Exit() { }
    }

    /// <summary>
    /// The play-mode context under the same key, reusing the edit context's members.
    /// </summary>
    [Register(typeof(IPlayRuntimeContext), nameof(Slider3dp))]
    public class SliderPlayContext : SliderEditContext, IPlayRuntimeContext
    {
    }
}
