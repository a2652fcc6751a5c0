/*
 * Shows the RectTransform of the Target object in a panel of input fields and writes user edits
 * back to it, keeping the panel and the transform in step both ways. Start adds a
 * RectTransformPropertyDetector for the target, finds each field, label, toggle and button by a
 * hierarchy path under this object, fills the fields, and only then attaches the edit listeners.
 * Each detector event detaches those listeners, rewrites the affected fields and reattaches them,
 * so the refresh reaches no edit handler. Five position fields change meaning with the anchor
 * layout: one of four nested AnchorBase strategies, chosen on every access from anchorMin and
 * anchorMax, supplies their labels, the values they show and the properties they write.
 */
using Autofac;
using Common.Events;
using OwnBuilt.UI;
using OwnBuilt.UI.Extension;
using System;
using Tomato.Events;
using UICommon;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Common._evbevelControl
{
    /// <summary>
    /// Every lookup is relative to this transform, so the component must sit on the root of the
    /// editor hierarchy whose paths are hard-coded in the getters below, and Target must be
    /// assigned before Start.
    /// </summary>
    public class URectTransformInspector : MonoBehaviour
    {
        /// <summary>
        /// Read once, in DetectorInit, and passed to the detector; all later reads and writes go
        /// through the detector's TargetRectTransform.
        /// </summary>
        public GameObject Target;
        /// <summary>
        /// Added to this GameObject in DetectorInit and destroyed in OnDestroy; every read of
        /// rectTransform goes through it, so nothing that touches rectTransform may run before
        /// DetectorInit.
        /// </summary>
        private RectTransformPropertyDetector _detector;
        /// <summary>
        /// Five generic position inputs whose meaning depends on the anchor layout; _p3 maps to
        /// anchoredPosition3D.z in every strategy, while the others are interpreted by the current
        /// AnchorBase.
        /// </summary>
        private CustomInputField _p1;
        private CustomInputField _p2;
        private CustomInputField _p3;
        private CustomInputField _p4;
        private CustomInputField _p5;
        private Toggle _rModeToggle;
        /// <summary>
        /// Labels found at the same paths as the position inputs; the anchor strategies rewrite
        /// their text when the fields are refreshed.
        /// </summary>
        private Text _t1;
        private Text _t2;
        private Text _t3;
        private Text _t4;
        /// <summary>
        /// Label of the R-mode toggle, found at the same path as _rModeToggle.
        /// </summary>
        private Text _tZ;
        private Text _t5;
        private CustomInputField _anchorMinX;
        private CustomInputField _anchorMinY;
        private CustomInputField _anchorMaxX;
        private CustomInputField _anchorMaxY;
        private CustomInputField _pivotX;
        private CustomInputField _pivotY;
        private CustomInputField _rX;
        private CustomInputField _rY;
        private CustomInputField _rZ;
        private CustomInputField _sX;
        private CustomInputField _sY;
        private CustomInputField _sZ;
        /// <summary>
        /// One instance per anchor layout, created in Awake and reused; AnchorMode picks among them
        /// on every access, so no field stores the current mode.
        /// </summary>
        private PointAnchor _pointAnchor;
        private StretchXAnchor _stretchXAnchor;
        private StretchYAnchor _stretchYAnchor;
        private StretchAnchor _stretchAnchor;
        private Button _anchorPresets;

        /// <summary>
        /// Shorthand for the detector's target; valid only after DetectorInit has run.
        /// </summary>
        private RectTransform rectTransform
        {
            get { return _detector.TargetRectTransform; }
        }
        /// <summary>
        /// Classifies the layout each time it is read: identical anchors give the point layout,
        /// equal x gives a vertical stretch (StretchYAnchor), equal y gives a horizontal stretch
        /// (StretchXAnchor), anything else full stretch. For example anchorMin (0, 0.5) and
        /// anchorMax (1, 0.5) differ only in x, so StretchXAnchor is chosen. The first test uses
        /// Unity's Vector2 equality, which is approximate, while the per-axis tests compare floats
        /// exactly.
        /// </summary>
        private AnchorBase AnchorMode
        {
            get
            {
                if (rectTransform.anchorMin == rectTransform.anchorMax)
                    return _pointAnchor;
                else if (rectTransform.anchorMin.x == rectTransform.anchorMax.x)
                    return _stretchYAnchor;
                else if (rectTransform.anchorMin.y == rectTransform.anchorMax.y)
                    return _stretchXAnchor;
                else
                    return _stretchAnchor;
            }
        }

        /// <summary>
        /// The strategies are built here so they exist before Start runs the first UpdatePosition;
        /// each keeps this inspector to reach its fields and the target transform.
        /// </summary>
        private void Awake()
        {
            _pointAnchor = new PointAnchor(this);
            _stretchXAnchor = new StretchXAnchor(this);
            _stretchYAnchor = new StretchYAnchor(this);
            _stretchAnchor = new StretchAnchor(this);
        }

        // Use this for initialization
        void Start()
        {
            // Order matters: the detector must exist before rectTransform is read, the fields must
            // be found before ViewInit writes them, and listeners are attached only after the
            // first fill so any change events raised by that fill find no edit handler.
            // InitAnchorButton runs last and throws when its panel node is absent, after the rest
            // is already set up.
            DetectorInit();
            ContextInit();
            ViewInit();
            InitToggle();
            RegisterValueChanged();
            InitAnchorButton();
        }

        /// <summary>
        /// Subscribes one refresh handler per tracked property. Each handler brackets its work with
        /// DeRegisterValueChanged and RegisterValueChanged; without the bracket, if setting a
        /// field's text raises onValueChanged, the refreshed text would be parsed again and written
        /// back to the transform.
        /// </summary>
        private void DetectorInit()
        {
            _detector = this.gameObject.AddComponent<RectTransformPropertyDetector>();
            _detector.Target = Target;
            // Position, offset, size and 3D position changes refresh only the five
            // layout-dependent fields through UpdatePosition.
            _detector.PositionChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                RegisterValueChanged();
            };
            // An anchor change can move the layout into another mode, so UpdatePosition relabels
            // and refills the position fields before the anchor fields are refreshed, and those
            // are read from the transform rather than from the event argument.
            _detector.AnchorMaxChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                UpdateAnchorMax(rectTransform.anchorMax);
                RegisterValueChanged();
            };
            _detector.AnchorMinChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                UpdateAnchorMin(rectTransform.anchorMin);
                RegisterValueChanged();
            };
            _detector.OffsetMaxChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                RegisterValueChanged();
            };
            _detector.OffsetMinChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                RegisterValueChanged();
            };
            // The pivot handler also refreshes positions, since anchoredPosition is measured to
            // the pivot and moves with it.
            _detector.PivotChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                UpdatePivot(rectTransform.pivot);
                RegisterValueChanged();
            };
            _detector.SizeDeltaChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                RegisterValueChanged();
            };
            _detector.AnchoredPosition3DChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdatePosition();
                RegisterValueChanged();
            };
            // Rotation and scale handlers use the event value directly and leave the position
            // fields untouched.
            _detector.RotationChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdateRotation(v);
                RegisterValueChanged();
            };
            _detector.ScaleChangedEvent += (v) =>
            {
                DeRegisterValueChanged();
                UpdateScale(v);
                RegisterValueChanged();
            };
        }

        /// <summary>
        /// Fills every field once from the current transform; UpdatePosition also sets the position
        /// labels for the current layout.
        /// </summary>
        private void ViewInit()
        {
            UpdatePosition();
            UpdateAnchorMin(rectTransform.anchorMin);
            UpdateAnchorMax(rectTransform.anchorMax);
            UpdatePivot(rectTransform.pivot);
            UpdateRotation(rectTransform.localEulerAngles);
            UpdateScale(rectTransform.localScale);
        }

        /// <summary>
        /// Finds the input and label components; it is called again whenever the anchor preset
        /// panel reports a change, re-running the same path lookups.
        /// </summary>
        private void ContextInit()
        {
            InitPositions();
            InitAnchors();
            InitPivot();
            InitRotation();
            InitScale();
        }

        private void InitScale()
        {
            _sX = GetScaleX();
            _sY = GetScaleY();
            _sZ = GetScaleZ();
        }

        private void InitRotation()
        {
            _rX = GetRotationX();
            _rY = GetRotationY();
            _rZ = GetRotationZ();
        }

        private void InitPivot()
        {
            _pivotX = GetPivotX();
            _pivotY = GetPivotY();
        }

        private void InitAnchors()
        {
            _anchorMinX = GetAnchorMinX();
            _anchorMinY = GetAnchorMinY();
            _anchorMaxX = GetAnchorMaxX();
            _anchorMaxY = GetAnchorMaxY();
        }

        private void InitPositions()
        {
            _p1 = GetPosition1();
            _p2 = GetPosition2();
            _p3 = GetPosition3();
            _p4 = GetPosition4();
            _p5 = GetPosition5();

            // Each label is looked up at the same node as its input, so which Text is returned
            // depends on the child order under that node; see Get.
            _t1 = GetText1();
            _t2 = GetText2();
            _t3 = GetText3();
            _t4 = GetText4();
            _tZ = GetTextZ();
            _t5 = GetText5();
        }

        /// <summary>
        /// The toggle is found at the same node as _tZ; its handler only switches Rmode, so the
        /// mode affects later anchor and pivot edits and rewrites no value.
        /// </summary>
        private void InitToggle()
        {
            _rModeToggle = GetRModeToggle();
            _rModeToggle.onValueChanged.AddListener(OnRModeChanged);
        }

        /// <summary>
        /// Wires the anchor presets button to a panel under H/AnchorPresets: the button opens the
        /// panel, a touch on its modal dialog hides it, and the panel reports changes back to this
        /// inspector.
        /// </summary>
        private void InitAnchorButton()
        {
            _anchorPresets = GetAnchorButton();

            // Find returns null when the node is missing, which is turned into a
            // NotSupportedException here instead of a later null reference.
            var anchorPresetsTransform = transform.Find("H/AnchorPresets/RectTransformSetter");
            if (anchorPresetsTransform == null)
            {
                throw new NotSupportedException("当前工程UI中RectTransformEditor对象应该是旧的，请更新");
            }
            var anchorPresets = anchorPresetsTransform.gameObject;

            var anchorPresetsBehavior = anchorPresets.AddComponent<RectTransformSetterBehavior>();
            // A value applied from the panel re-runs the field lookups of ContextInit.
            anchorPresetsBehavior.OnRectTransformValueChanged.AddListener(ContextInit);

            // The layout style chosen in the panel is mirrored on the button: its Image gets the
            // sprite and its first child Text gets the text.
            anchorPresetsBehavior.OnLayoutStyleChanged.AddListener((sprite, text) =>
            {
                _anchorPresets.GetComponent<Image>().sprite = sprite;
                _anchorPresets.GetComponentInChildren<Text>().text = text;
            });

            // A ModalDialog is added to the panel at runtime; touching it hides the panel without
            // changing the transform.
            var md = anchorPresets.AddComponent<ModalDialog>();
            md.OnTouchEvent.AddListener(() =>
            {
                anchorPresets.SetActive(false);
            });

            // Before the panel is shown it is handed the target's transform, so it works on the
            // inspected object rather than on this inspector.
            _anchorPresets.onClick.AddListener((() =>
            {
                anchorPresetsBehavior.UpdateRectTransform(rectTransform.transform);
                anchorPresets.SetActive(true);
            }));
        }

        /// <summary>
        /// The Update* helpers below only write formatted text into fields; they never touch the
        /// transform.
        /// </summary>
        private void UpdatePivot(Vector2 v)
        {
            _pivotX.text = DecimalToString(v.x);
            _pivotY.text = DecimalToString(v.y);
        }

        private void UpdateAnchorMax(Vector2 v)
        {
            _anchorMaxX.text = DecimalToString(v.x);
            _anchorMaxY.text = DecimalToString(v.y);
        }

        private void UpdateAnchorMin(Vector2 v)
        {
            _anchorMinX.text = DecimalToString(v.x);
            _anchorMinY.text = DecimalToString(v.y);
        }

        private void UpdateScale(Vector3 v)
        {
            _sX.text = DecimalToString(v.x);
            _sY.text = DecimalToString(v.y);
            _sZ.text = DecimalToString(v.z);
        }

        private void UpdateRotation(Vector3 v)
        {
            _rX.text = DecimalToString(v.x);
            _rY.text = DecimalToString(v.y);
            _rZ.text = DecimalToString(v.z);
        }

        /// <summary>
        /// Delegates to the strategy for the current anchors, which rewrites the position labels
        /// and then all five position values.
        /// </summary>
        private void UpdatePosition()
        {
            AnchorMode.Update();
        }

        /// <summary>
        /// Must be paired with DeRegisterValueChanged; Start calls it once after ViewInit and every
        /// detector handler calls the pair. Anchor, pivot, rotation and scale fields share one
        /// handler per group, so an edit in any coordinate rewrites the whole vector.
        /// </summary>
        private void RegisterValueChanged()
        {
            _p1.onValueChanged.AddListener(OnPosition1Changed);
            _p2.onValueChanged.AddListener(OnPosition2Changed);
            _p3.onValueChanged.AddListener(OnPosition3Changed);
            _p4.onValueChanged.AddListener(OnPosition4Changed);
            _p5.onValueChanged.AddListener(OnPosition5Changed);

            _anchorMinX.onValueChanged.AddListener(OnAnchorMinChanged);
            _anchorMinY.onValueChanged.AddListener(OnAnchorMinChanged);
            _anchorMaxX.onValueChanged.AddListener(OnAnchorMaxChanged);
            _anchorMaxY.onValueChanged.AddListener(OnAnchorMaxChanged);

            _pivotX.onValueChanged.AddListener(OnPivotChanged);
            _pivotY.onValueChanged.AddListener(OnPivotChanged);

            _rX.onValueChanged.AddListener(OnRotationChanged);
            _rY.onValueChanged.AddListener(OnRotationChanged);
            _rZ.onValueChanged.AddListener(OnRotationChanged);

            _sX.onValueChanged.AddListener(OnScaleChanged);
            _sY.onValueChanged.AddListener(OnScaleChanged);
            _sZ.onValueChanged.AddListener(OnScaleChanged);
        }

        /// <summary>
        /// Removes the same delegates RegisterValueChanged added; method group delegates for the
        /// same method on the same instance compare equal, so RemoveListener matches them.
        /// </summary>
        private void DeRegisterValueChanged()
        {
            _p1.onValueChanged.RemoveListener(OnPosition1Changed);
            _p2.onValueChanged.RemoveListener(OnPosition2Changed);
            _p3.onValueChanged.RemoveListener(OnPosition3Changed);
            _p4.onValueChanged.RemoveListener(OnPosition4Changed);
            _p5.onValueChanged.RemoveListener(OnPosition5Changed);

            _anchorMinX.onValueChanged.RemoveListener(OnAnchorMinChanged);
            _anchorMinY.onValueChanged.RemoveListener(OnAnchorMinChanged);
            _anchorMaxX.onValueChanged.RemoveListener(OnAnchorMaxChanged);
            _anchorMaxY.onValueChanged.RemoveListener(OnAnchorMaxChanged);

            _pivotX.onValueChanged.RemoveListener(OnPivotChanged);
            _pivotY.onValueChanged.RemoveListener(OnPivotChanged);

            _rX.onValueChanged.RemoveListener(OnRotationChanged);
            _rY.onValueChanged.RemoveListener(OnRotationChanged);
            _rZ.onValueChanged.RemoveListener(OnRotationChanged);

            _sX.onValueChanged.RemoveListener(OnScaleChanged);
            _sY.onValueChanged.RemoveListener(OnScaleChanged);
            _sZ.onValueChanged.RemoveListener(OnScaleChanged);
        }

        /// <summary>
        /// Position edits go to whichever strategy matches the anchors at the moment of the edit,
        /// after the text is parsed with Common.Tools.ToFloat.
        /// </summary>
        private void OnPosition1Changed(string value)
        {
            AnchorMode.SetValue_1(Common.Tools.ToFloat(value));
        }

        private void OnPosition2Changed(string value)
        {
            AnchorMode.SetValue_2(Common.Tools.ToFloat(value));
        }

        private void OnPosition3Changed(string value)
        {
            AnchorMode.SetValue_3(Common.Tools.ToFloat(value));
        }

        private void OnPosition4Changed(string value)
        {
            AnchorMode.SetValue_4(Common.Tools.ToFloat(value));
        }

        private void OnPosition5Changed(string value)
        {
            AnchorMode.SetValue_5(Common.Tools.ToFloat(value));
        }

        /// <summary>
        /// The value argument is ignored: both anchorMax fields are re-read, so editing either one
        /// writes both axes. With Rmode on, anchorMax is assigned directly; otherwise each axis
        /// goes through SetAnchorSmart, with index 0 for x, 1 for y, and true marking the max
        /// anchor.
        /// </summary>
        private void OnAnchorMaxChanged(string value)
        {
            float xMax = Common.Tools.ToFloat(_anchorMaxX.text);
            float yMax = Common.Tools.ToFloat(_anchorMaxY.text);
            if (Rmode)
                rectTransform.anchorMax = new Vector2(xMax, yMax);
            else
            {
                rectTransform.SetAnchorSmart(xMax, 0, true);
                rectTransform.SetAnchorSmart(yMax, 1, true);
            }
        }

        /// <summary>
        /// Same as OnAnchorMaxChanged for anchorMin, with false passed to SetAnchorSmart to select
        /// the min anchor.
        /// </summary>
        private void OnAnchorMinChanged(string value)
        {
            float xMin = Common.Tools.ToFloat(_anchorMinX.text);
            float yMin = Common.Tools.ToFloat(_anchorMinY.text);
            if (Rmode)
                rectTransform.anchorMin = new Vector2(xMin, yMin);
            else {
                rectTransform.SetAnchorSmart(xMin, 0, false);
                rectTransform.SetAnchorSmart(yMin, 1, false);
            }
        }

        /// <summary>
        /// Reads both pivot fields and assigns the pivot directly in Rmode or through SetPivotSmart
        /// otherwise, then publishes the change.
        /// </summary>
        private void OnPivotChanged(string value)
        {
            var px = Common.Tools.ToFloat(_pivotX.text);
            var py = Common.Tools.ToFloat(_pivotY.text);
            if(Rmode)
                rectTransform.pivot = new Vector2(px, py);
            else
                rectTransform.SetPivotSmart(new Vector2(px, py));
            // Published after the pivot is set, with the edited RectTransform as payload; the
            // aggregator is resolved from the container on each edit.
            DependencyInjection.Container.Resolve<IEventAggregator>().GetEvent<ControlPivotChangedEvent>().Publish(rectTransform);
        }

        /// <summary>
        /// Rebuilds localEulerAngles from all three fields, so an edit in one field also writes the
        /// current text of the other two.
        /// </summary>
        private void OnRotationChanged(string value)
        {
            var rx = Common.Tools.ToFloat(_rX.text);
            var ry = Common.Tools.ToFloat(_rY.text);
            var rz = Common.Tools.ToFloat(_rZ.text);
            rectTransform.localEulerAngles = new Vector3(rx, ry, rz);
        }

        /// <summary>
        /// Same whole-vector rewrite as OnRotationChanged, applied to localScale.
        /// </summary>
        private void OnScaleChanged(string value)
        {
            var sx = Common.Tools.ToFloat(_sX.text);
            var sy = Common.Tools.ToFloat(_sY.text);
            var sz = Common.Tools.ToFloat(_sZ.text);
            rectTransform.localScale = new Vector3(sx, sy, sz);
        }

        /// <summary>
        /// Logs and stores the new toggle state; nothing is re-applied, so the mode only affects
        /// anchor and pivot edits made afterwards.
        /// </summary>
        private void OnRModeChanged(bool value)
        {
            Debug.Log(value);
            Rmode = value;
        }

        /// <summary>
        /// Removes the detector this component added, so it does not remain on the GameObject after
        /// the inspector is gone.
        /// </summary>
        private void OnDestroy()
        {
            Destroy(_detector);
        }

        private static void SetLabel(Text t, string label)
        {
            t.text = label;
        }

        /// <summary>
        /// Used by the strategies to show one transform value in a position field with the shared
        /// number format.
        /// </summary>
        private static void SetValue(CustomInputField input, float f)
        {
            input.text = DecimalToString(f);
        }

        /// <summary>
        /// Every displayed number goes through this one formatter with
        /// Common.Tools.DefaultStringFormat.
        /// </summary>
        private static string DecimalToString(float f)
        {
            return Common.Tools.ToString(f, Common.Tools.DefaultStringFormat);
        }

        /// <summary>
        /// These getters fix the expected hierarchy: positions 1 to 3 under H/Horizontal/H1,
        /// positions 4 and 5 and the Rmode toggle under H/Horizontal/H2; a renamed node makes Get
        /// throw.
        /// </summary>
        private CustomInputField GetPosition1()
        {
            return GetInputField(@"H/Horizontal/H1/1");
        }
        private CustomInputField GetPosition2()
        {
            return GetInputField(@"H/Horizontal/H1/2");
        }
        private CustomInputField GetPosition3()
        {
            return GetInputField(@"H/Horizontal/H1/3");
        }
        private CustomInputField GetPosition4()
        {
            return GetInputField(@"H/Horizontal/H2/4");
        }
        private CustomInputField GetPosition5()
        {
            return GetInputField(@"H/Horizontal/H2/5");
        }

        private Toggle GetRModeToggle()
        {
            return GetToggle(@"H/Horizontal/H2/Z");
        }

        private Button GetAnchorButton()
        {
            return GetButton(@"H/AnchorPresets");
        }

        /// <summary>
        /// Labels share their input's path, so each lookup returns the first Text found under that
        /// node.
        /// </summary>
        private Text GetText1()
        {
            return GetText(@"H/Horizontal/H1/1");
        }
        private Text GetText2()
        {
            return GetText(@"H/Horizontal/H1/2");
        }
        private Text GetText3()
        {
            return GetText(@"H/Horizontal/H1/3");
        }
        private Text GetText4()
        {
            return GetText(@"H/Horizontal/H2/4");
        }
        private Text GetTextZ()
        {
            return GetText(@"H/Horizontal/H2/Z");
        }
        private Text GetText5()
        {
            return GetText(@"H/Horizontal/H2/5");
        }



        private CustomInputField GetAnchorMinX()
        {
            return GetInputField(@"AnchorMin/Horizontal/X");
        }
        private CustomInputField GetAnchorMinY()
        {
            return GetInputField(@"AnchorMin/Horizontal/Y");
        }
        private CustomInputField GetAnchorMaxX()
        {
            return GetInputField(@"AnchorMax/Horizontal/X");
        }
        private CustomInputField GetAnchorMaxY()
        {
            return GetInputField(@"AnchorMax/Horizontal/Y");
        }

        private CustomInputField GetPivotX()
        {
            return GetInputField(@"Pivot/Horizontal/X");
        }
        private CustomInputField GetPivotY()
        {
            return GetInputField(@"Pivot/Horizontal/Y");
        }

        private CustomInputField GetRotationX()
        {
            return GetInputField(@"Rotation/Horizontal/X");
        }
        private CustomInputField GetRotationY()
        {
            return GetInputField(@"Rotation/Horizontal/Y");
        }
        private CustomInputField GetRotationZ()
        {
            return GetInputField(@"Rotation/Horizontal/Z");
        }


        private CustomInputField GetScaleX()
        {
            return GetInputField(@"Scale/Horizontal/X");
        }
        private CustomInputField GetScaleY()
        {
            return GetInputField(@"Scale/Horizontal/Y");
        }
        private CustomInputField GetScaleZ()
        {
            return GetInputField(@"Scale/Horizontal/Z");
        }

        /// <summary>
        /// Find resolves the slash-separated path relative to this transform and returns null when
        /// any step is missing, which throws here; GetComponentInChildren then returns the first
        /// match on the node itself or its descendants, searching depth first.
        /// </summary>
        private T Get<T>(string path)
        {
            return transform.Find(path).GetComponentInChildren<T>();
        }

        private CustomInputField GetInputField(string path)
        {
            return Get<CustomInputField>(path);
        }
        private Toggle GetToggle(string path)
        {
            return Get<Toggle>(path);
        }
        private Button GetButton(string path)
        {
            return Get<Button>(path);
        }
        private Text GetText(string path)
        {
            return Get<Text>(path);
        }

        /// <summary>
        /// Defaults to false, so until the toggle is switched, anchor and pivot edits go through
        /// the Smart extension methods.
        /// </summary>
        private bool Rmode { get; set; } = false;

        /// <summary>
        /// Strategy for one anchor layout. The position fields are handled in numbered slots 1 to 5
        /// for labels, shown values and setters; slot 3 is shared by default and shows and writes
        /// anchoredPosition3D.z, and slot Z labels the Rmode toggle.
        /// </summary>
        private abstract class AnchorBase
        {
            protected const string posX = "位置 X";
            protected const string posY = "位置 Y";
            protected const string top = "顶";
            protected const string bottom = "底";
            protected const string left = "左";
            protected const string right = "右";
            protected const string width = "宽";
            protected const string height = "高";
            protected const string rMode = "R模式";
            protected readonly URectTransformInspector Inspector;
            public abstract void UpdateLabel_1();
            public abstract void UpdateLabel_2();
            /// <summary>
            /// None of the four strategies overrides this, so the slot 3 label keeps whatever text
            /// the scene gives it.
            /// </summary>
            public virtual void UpdateLabel_3() { }
            public abstract void UpdateLabel_4();
            public abstract void UpdateLabel_5();
            public abstract void UpdateLabel_Z();

            public abstract void UpdateValue_1();
            public abstract void UpdateValue_2();
            public virtual void UpdateValue_3()
            {
                SetValue(Inspector._p3, Inspector.rectTransform.anchoredPosition3D.z);
            }
            public abstract void UpdateValue_4();
            public abstract void UpdateValue_5();

            public abstract void SetValue_1(float f);
            public abstract void SetValue_2(float f);
            public virtual void SetValue_3(float f)
            {
                SetanchoredPosition3DZ(f);
            }
            public abstract void SetValue_4(float f);
            public abstract void SetValue_5(float f);

            protected AnchorBase(URectTransformInspector inspector)
            {
                Inspector = inspector;
            }
            /// <summary>
            /// Labels are written before values, and every value is read from the live transform,
            /// so after a layout switch one call relabels and refills all five position fields.
            /// </summary>
            public void Update()
            {
                UpdateLabel_1();
                UpdateLabel_2();
                UpdateLabel_3();
                UpdateLabel_4();
                UpdateLabel_5();
                UpdateLabel_Z();

                UpdateValue_1();
                UpdateValue_2();
                UpdateValue_3();
                UpdateValue_4();
                UpdateValue_5();
            }

            /// <summary>
            /// Each setter copies the vector, changes one component and assigns it back, because
            /// RectTransform properties return Vector structs by value and a component cannot be
            /// assigned through the property.
            /// </summary>
            protected void SetanchoredPosition3DX(float f)
            {
                var v3 = Inspector.rectTransform.anchoredPosition3D;
                v3.x = f;
                Inspector.rectTransform.anchoredPosition3D = v3;
            }
            protected void SetanchoredPosition3DY(float f)
            {
                var v3 = Inspector.rectTransform.anchoredPosition3D;
                v3.y = f;
                Inspector.rectTransform.anchoredPosition3D = v3;
            }
            protected void SetanchoredPosition3DZ(float f)
            {
                var v3 = Inspector.rectTransform.anchoredPosition3D;
                v3.z = f;
                Inspector.rectTransform.anchoredPosition3D = v3;
            }
            protected void SetSizeDeltaX(float f)
            {
                var v = Inspector.rectTransform.sizeDelta;
                v.x = f;
                Inspector.rectTransform.sizeDelta = v;
            }
            protected void SetSizeDeltaY(float f)
            {
                var v = Inspector.rectTransform.sizeDelta;
                v.y = f;
                Inspector.rectTransform.sizeDelta = v;
            }
            protected void SetOffsetMinX(float f)
            {
                var v = Inspector.rectTransform.offsetMin;
                v.x = f;
                Inspector.rectTransform.offsetMin = v;
            }
            protected void SetOffsetMinY(float f)
            {
                var v = Inspector.rectTransform.offsetMin;
                v.y = f;
                Inspector.rectTransform.offsetMin = v;
            }
            protected void SetOffsetMaxX(float f)
            {
                var v = Inspector.rectTransform.offsetMax;
                v.x = f;
                Inspector.rectTransform.offsetMax = v;
            }
            protected void SetOffsetMaxY(float f)
            {
                var v = Inspector.rectTransform.offsetMax;
                v.y = f;
                Inspector.rectTransform.offsetMax = v;
            }
        }

        /// <summary>
        /// Used when both anchors coincide: the slots show anchoredPosition x and y and sizeDelta
        /// width and height, with the posX, posY, width and height labels.
        /// </summary>
        private class PointAnchor : AnchorBase
        {
            public PointAnchor(URectTransformInspector inspector) : base(inspector)
            {
            }

            public override void UpdateLabel_1()
            {
                SetLabel(Inspector._t1, posX);
            }

            public override void UpdateLabel_2()
            {
                SetLabel(Inspector._t2, posY);
            }

            public override void UpdateLabel_4()
            {
                SetLabel(Inspector._t4, width);
            }

            public override void UpdateLabel_5()
            {
                SetLabel(Inspector._t5, height);
            }

            public override void UpdateLabel_Z()
            {
                SetLabel(Inspector._tZ, rMode);
            }

            public override void UpdateValue_1()
            {
                SetValue(Inspector._p1, Inspector.rectTransform.anchoredPosition3D.x);
            }

            public override void UpdateValue_2()
            {
                SetValue(Inspector._p2, Inspector.rectTransform.anchoredPosition3D.y);
            }

            public override void UpdateValue_4()
            {
                SetValue(Inspector._p4, Inspector.rectTransform.sizeDelta.x);
            }

            public override void UpdateValue_5()
            {
                SetValue(Inspector._p5, Inspector.rectTransform.sizeDelta.y);
            }

            public override void SetValue_1(float f)
            {
                SetanchoredPosition3DX(f);
            }

            public override void SetValue_2(float f)
            {
                SetanchoredPosition3DY(f);
            }

            public override void SetValue_4(float f)
            {
                SetSizeDeltaX(f);
            }

            public override void SetValue_5(float f)
            {
                SetSizeDeltaY(f);
            }
        }

        /// <summary>
        /// Used when the anchors differ on both axes: the slots are insets from the four edges,
        /// left, top, right and bottom, read from offsetMin and offsetMax.
        /// </summary>
        private class StretchAnchor : AnchorBase
        {
            public StretchAnchor(URectTransformInspector inspector) : base(inspector)
            {
            }

            public override void UpdateLabel_1()
            {
                SetLabel(Inspector._t1, left);
            }

            public override void UpdateLabel_2()
            {
                SetLabel(Inspector._t2, top);
            }

            public override void UpdateLabel_4()
            {
                SetLabel(Inspector._t4, right);
            }

            public override void UpdateLabel_5()
            {
                SetLabel(Inspector._t5, bottom);
            }

            public override void UpdateLabel_Z()
            {
                SetLabel(Inspector._tZ, rMode);
            }

            public override void UpdateValue_1()
            {
                SetValue(Inspector._p1, Inspector.rectTransform.offsetMin.x);
            }

            /// <summary>
            /// offsetMax points from the max anchor toward positive axes, so top and right are
            /// shown negated as positive insets: offsetMax.y = -20 displays 20 for top.
            /// </summary>
            public override void UpdateValue_2()
            {
                SetValue(Inspector._p2, -Inspector.rectTransform.offsetMax.y);
            }

            public override void UpdateValue_4()
            {
                SetValue(Inspector._p4, -Inspector.rectTransform.offsetMax.x);
            }

            public override void UpdateValue_5()
            {
                SetValue(Inspector._p5, Inspector.rectTransform.offsetMin.y);
            }

            public override void SetValue_1(float f)
            {
                SetOffsetMinX(f);
            }

            public override void SetValue_2(float f)
            {
                // The inverse of the display: entering 30 for top stores offsetMax.y = -30.
                SetOffsetMaxY(-f);
            }

            public override void SetValue_4(float f)
            {
                SetOffsetMaxX(-f);
            }

            public override void SetValue_5(float f)
            {
                SetOffsetMinY(f);
            }
        }

        /// <summary>
        /// Used when the anchors are equal in y only, so the element stretches horizontally: slots
        /// 1 and 4 are left and right insets as in StretchAnchor, slots 2 and 5 are y position and
        /// height as in PointAnchor.
        /// </summary>
        private class StretchXAnchor : AnchorBase
        {
            public StretchXAnchor(URectTransformInspector inspector) : base(inspector)
            {
            }

            public override void UpdateLabel_1()
            {
                SetLabel(Inspector._t1, left);
            }

            public override void UpdateLabel_2()
            {
                SetLabel(Inspector._t2, posY);
            }

            public override void UpdateLabel_4()
            {
                SetLabel(Inspector._t4, right);
            }

            public override void UpdateLabel_5()
            {
                SetLabel(Inspector._t5, height);
            }

            public override void UpdateLabel_Z()
            {
                SetLabel(Inspector._tZ, rMode);
            }

            public override void UpdateValue_1()
            {
                SetValue(Inspector._p1, Inspector.rectTransform.offsetMin.x);
            }

            public override void UpdateValue_2()
            {
                SetValue(Inspector._p2, Inspector.rectTransform.anchoredPosition3D.y);
            }

            public override void UpdateValue_4()
            {
                // Negated as in StretchAnchor, so offsetMax.x = -15 shows a right inset of 15.
                SetValue(Inspector._p4, -Inspector.rectTransform.offsetMax.x);
            }

            public override void UpdateValue_5()
            {
                SetValue(Inspector._p5, Inspector.rectTransform.sizeDelta.y);
            }

            public override void SetValue_1(float f)
            {
                SetOffsetMinX(f);
            }

            public override void SetValue_2(float f)
            {
                SetanchoredPosition3DY(f);
            }

            public override void SetValue_4(float f)
            {
                // Entering 15 for right stores offsetMax.x = -15.
                SetOffsetMaxX(-f);
            }

            public override void SetValue_5(float f)
            {
                SetSizeDeltaY(f);
            }
        }

        /// <summary>
        /// Used when the anchors are equal in x only, so the element stretches vertically: slots 1
        /// and 4 are x position and width, slots 2 and 5 are top and bottom insets, with top
        /// negated as in StretchAnchor.
        /// </summary>
        private class StretchYAnchor : AnchorBase
        {
            public StretchYAnchor(URectTransformInspector inspector) : base(inspector)
            {
            }

            public override void UpdateLabel_1()
            {
                SetLabel(Inspector._t1, posX);
            }

            public override void UpdateLabel_2()
            {
                SetLabel(Inspector._t2, top);
            }

            public override void UpdateLabel_4()
            {
                SetLabel(Inspector._t4, width);
            }

            public override void UpdateLabel_5()
            {
                SetLabel(Inspector._t5, bottom);
            }

            public override void UpdateLabel_Z()
            {
                SetLabel(Inspector._tZ, rMode);
            }

            public override void UpdateValue_1()
            {
                SetValue(Inspector._p1, Inspector.rectTransform.anchoredPosition3D.x);
            }

            public override void UpdateValue_2()
            {
                SetValue(Inspector._p2, -Inspector.rectTransform.offsetMax.y);
            }

            public override void UpdateValue_4()
            {
                SetValue(Inspector._p4, Inspector.rectTransform.sizeDelta.x);
            }

            public override void UpdateValue_5()
            {
                SetValue(Inspector._p5, Inspector.rectTransform.offsetMin.y);
            }

            public override void SetValue_1(float f)
            {
                SetanchoredPosition3DX(f);
            }

            public override void SetValue_2(float f)
            {
                // Negated as in StretchAnchor, so top is entered as a positive inset.
                SetOffsetMaxY(-f);
            }

            public override void SetValue_4(float f)
            {
                SetSizeDeltaX(f);
            }

            public override void SetValue_5(float f)
            {
                SetOffsetMinY(f);
            }
        }
    }
}
