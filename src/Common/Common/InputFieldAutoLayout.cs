/*
 * Grows a UI InputField's RectTransform to fit its text as the user types, either horizontally or
 * vertically, and reports each size change through a float event. Init hooks the field's
 * value-changed event, records the field's starting size and creates a TextGenerator. Every edit
 * then runs the width or height routine, which measures the text with the text component's
 * generation settings, converts pixels to units and resizes the rect. The original size is a
 * floor: neither routine acts when the measured size is at or below it. Width mode wins over
 * height mode when both are requested.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Common.Common
{
    public class InputFieldAutoLayout : MonoBehaviour
    {
        [SerializeField]
        private InputField _inputField;

        private RectTransform _rectTrans;
        /// <summary>
        /// Size at Init time. Both resize routines return early when the computed size is not above
        /// it, so the field keeps its last larger size instead of snapping back to this one.
        /// </summary>
        private Vector2 _originalSize;

        [Tooltip("是否宽度自适应")]
        [SerializeField]
        private bool _widthAutoLayout = false;

        [Tooltip("是否高度自适应")]
        [SerializeField]
        private bool _heightAutoLayout = false;

        private TextGenerator _generatorForLayout;

        /// <summary>
        /// Sum of the left and right gaps between the field's rect and the text component's rect,
        /// computed on first read. A value of 0 means not yet measured, so a real gap of 0 is
        /// recomputed on every read.
        /// </summary>
        private float _offsetTextComponentLeftRight = 0f;

        private float _offsetHeight = 0f;

        private float OffsetTextComponentLeftRight
        {
            get
            {
                if (0f == this._offsetTextComponentLeftRight)
                {
                    // Example: field rect xMin -100, xMax 100 and text rect xMin -90, xMax 85 give
                    // 10 + 15 = 25 units of padding, which is added to the measured text width.
                    this._offsetTextComponentLeftRight = Mathf.Abs(this._rectTrans.rect.xMin - this._inputField.textComponent.rectTransform.rect.xMin)
                                                                         + Mathf.Abs(this._rectTrans.rect.xMax - this._inputField.textComponent.rectTransform.rect.xMax);
                }
                return this._offsetTextComponentLeftRight;
            }
        }

        /// <summary>
        /// Measured once, from whatever text the field holds at first use, with zero extents so
        /// nothing wraps. The result in units is added to every later height, and a 0 result is
        /// measured again on the next read.
        /// </summary>
        private float OffsetHeight
        {
            get
            {
                if (0f == this._offsetHeight)
                {
                    this._offsetHeight = this._generatorForLayout.GetPreferredHeight(this._inputField.text, this.GetTextGenerationSettings(Vector2.zero)) / this._inputField.textComponent.pixelsPerUnit;
                }
                return this._offsetHeight;
            }
        }

        private void Start()
        {
            // Uses the inspector-set field and flags; a later manual Init call adds a second
            // value-changed listener.
            this.Init(this._inputField, this._widthAutoLayout, this._heightAutoLayout);
        }

        /// <summary>
        /// Returns 1 and changes nothing when inputField is null, and returns 0 after wiring. Each
        /// call adds another listener, so the resize routines then run once per call made.
        /// </summary>
        public int Init(InputField inputField, bool widthAutoLayout, bool heightAutoLayout)
        {
            if (null == inputField)
            {
                return 1;
            }

            this._inputField = inputField;
            this._inputField.onValueChanged.AddListener((c) =>
            {
                this.OnValueChanged(this._inputField);
            });

            this._rectTrans = this._inputField.GetComponent<RectTransform>();
            this._originalSize = new Vector2(this._rectTrans.rect.width, this._rectTrans.rect.height);

            this._widthAutoLayout = widthAutoLayout;
            this._heightAutoLayout = heightAutoLayout;
            if (widthAutoLayout)
            {
                // Width mode takes precedence: height auto layout is switched off whenever width
                // is on.
                this._heightAutoLayout = false;
            }
            this._generatorForLayout = new TextGenerator();
            return 0;
        }


        private void OnValueChanged(InputField inputField)
        {
            if (this._widthAutoLayout)
            {
                this.WidthAutoLayout(inputField);
            }

            if (this._heightAutoLayout)
            {
                this.HeightAutoLayout(inputField);
            }
        }

        private TextGenerationSettings GetTextGenerationSettings(Vector2 extents)
        {
            var settings = this._inputField.textComponent.GetGenerationSettings(extents);
            // Lets the generator measure text that runs past the extents, so preferred sizes
            // reflect the full string.
            settings.generateOutOfBounds = true;
            return settings;
        }


        private void WidthAutoLayout(InputField inputField)
        {
            // Empty text leaves the size as it is rather than shrinking it to the original.
            if (string.IsNullOrEmpty(inputField.text))
            {
                return;
            }
            // Example: original width 200, preferred width 300 px at 1 pixel per unit and padding
            // 25 give max(200, 325) = 325.
            float newSizeX = Mathf.Max(this._originalSize.x, this._generatorForLayout.GetPreferredWidth(inputField.text, this.GetTextGenerationSettings(Vector2.zero)) / inputField.textComponent.pixelsPerUnit + this.OffsetTextComponentLeftRight);
            if (newSizeX <= this._originalSize.x)
            {
                return;
            }

            if (newSizeX == this._rectTrans.rect.width)
            {
                return;
            }


            // Delta is relative to the current width, so it is negative when the text shrinks but
            // stays above the original; e.g. going from 325 to 250 gives -75.
            var desiredDeltaWidth = newSizeX - this._rectTrans.rect.width;
            this._rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newSizeX);

            this._onInputFieldWidthChanged.Invoke(desiredDeltaWidth);

        }

        private void HeightAutoLayout(InputField inputField)
        {
            if (string.IsNullOrEmpty(inputField.text))
            {
                return;
            }
            // Wraps at the text component's pixel-adjusted width with unlimited height, converts
            // the result to units, then adds OffsetHeight.
            float newSizeY = this._generatorForLayout.GetPreferredHeight(inputField.text, this.GetTextGenerationSettings(new Vector2(inputField.textComponent.GetPixelAdjustedRect().size.x, 0))) / inputField.textComponent.pixelsPerUnit + this.OffsetHeight;
            if (newSizeY <= this._originalSize.y)
            {
                return;
            }

            if (newSizeY == this._rectTrans.rect.height)
            {
                return;
            }

            var desiredDeltaHeight = newSizeY - this._rectTrans.rect.height;
            this._rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSizeY);

            this._onInputFieldHeightChanged.Invoke(desiredDeltaHeight);

        }

        /// <summary>
        /// Both events are raised after the rect has been resized and carry the change in size, not
        /// the new size.
        /// </summary>
        private InputFieldWidthChangedEvent _onInputFieldWidthChanged = new InputFieldWidthChangedEvent();

        public InputFieldWidthChangedEvent OnInputFieldWidthChanged
        {
            get
            {
                return this._onInputFieldWidthChanged;
            }
        }

        private InputFieldHeightChangedEvent _onInputFieldHeightChanged = new InputFieldHeightChangedEvent();

        public InputFieldHeightChangedEvent OnInputFieldHeightChanged
        {
            get
            {
                return this._onInputFieldHeightChanged;
            }
        }

        public class InputFieldWidthChangedEvent : UnityEvent<float> { }
        public class InputFieldHeightChangedEvent : UnityEvent<float> { }

    }
}
