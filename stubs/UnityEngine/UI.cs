// Stand-in for the Unity engine, not the engine itself: the UI components the project calls.
// Nothing is drawn. Text is measured with a plain fixed-advance metric (TextGenerator).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public enum HorizontalWrapMode { Wrap, Overflow }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode;

        public RenderMode renderMode { get => m_RenderMode; set => m_RenderMode = value; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha { get => m_Alpha; set => m_Alpha = value; }
    }

    public sealed class CanvasRenderer : Component
    {
        [SerializeField] private Color m_Color = Color.white;

        public void SetColor(Color color) => m_Color = color;

        public Color GetColor() => m_Color;
    }

    public sealed class Camera : Behaviour { }

    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float scaleFactor;
        public Vector2 generationExtents;
        public HorizontalWrapMode horizontalOverflow;
        public bool generateOutOfBounds;
    }

    /// <summary>
    /// Each character advances half the font size and each line is one font size high (times the
    /// scale factor); with Wrap and a width in generationExtents, lines break at that width.
    /// </summary>
    public sealed class TextGenerator
    {
        public int characterCount { get; private set; }

        public float GetPreferredWidth(string text, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            return Lines(text, settings).Select(l => l.Length).DefaultIfEmpty(0).Max() * Advance(settings);
        }

        public float GetPreferredHeight(string text, TextGenerationSettings settings) =>
            Lines(text, settings).Count * settings.fontSize * settings.scaleFactor;

        /// <summary>
        /// Always returns true, without checking the font, whereas Unity's Populate returns false
        /// when generation fails.
        /// </summary>
        public bool Populate(string text, TextGenerationSettings settings)
        {
            var lines = Lines(text, settings);
            characterCount = lines.Sum(l => l.Length);
            return true;
        }

        private static float Advance(TextGenerationSettings settings) => settings.fontSize * 0.5f * settings.scaleFactor;

        private static List<string> Lines(string text, TextGenerationSettings settings)
        {
            var lines = new List<string>();
            int perLine = settings.horizontalOverflow == HorizontalWrapMode.Wrap && settings.generationExtents.x > 0f
                ? Math.Max(1, (int)(settings.generationExtents.x * settings.scaleFactor / Advance(settings)))
                : int.MaxValue;
            // Wrapping cuts after a fixed count of characters, even mid-word, whereas Unity's
            // generator breaks lines at spaces where it can.
            foreach (var line in (text ?? string.Empty).Split('\n'))
                for (int i = 0; i == 0 || i < line.Length; i += perLine)
                    lines.Add(line.Substring(i, Math.Min(perLine, line.Length - i)));
            return lines;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color { get => m_Color; set => m_Color = value; }

        public RectTransform rectTransform => transform as RectTransform;

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private HorizontalWrapMode m_HorizontalOverflow;

        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
        public Font font { get => m_Font; set => m_Font = value; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }

        /// <summary>The stand-in draws at one pixel per unit.</summary>
        public float pixelsPerUnit => 1f;

        public TextGenerator cachedTextGenerator { get; } = new TextGenerator();

        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings
        {
            font = m_Font,
            fontSize = m_FontSize,
            scaleFactor = pixelsPerUnit,
            generationExtents = extents,
            horizontalOverflow = m_HorizontalOverflow,
        };

        public Rect GetPixelAdjustedRect() => rectTransform.rect;

        /// <summary>Regenerates the text's layout after its font's glyph texture was rebuilt.</summary>
        public void FontTextureChanged() => cachedTextGenerator.Populate(m_Text, GetGenerationSettings(rectTransform.rect.size));
    }

    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

        public Mode mode { get; set; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }

        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f),
            pressedColor = new Color(0.78431374f, 0.78431374f, 0.78431374f),
            disabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5019608f),
        };
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private Navigation m_Navigation = new Navigation { mode = Navigation.Mode.Automatic };
        [SerializeField] private SpriteState m_SpriteState;
        [SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Transition transition { get => m_Transition; set => m_Transition = value; }
        public Navigation navigation { get => m_Navigation; set => m_Navigation = value; }
        public SpriteState spriteState { get => m_SpriteState; set => m_SpriteState = value; }
        public ColorBlock colors { get => m_Colors; set => m_Colors = value; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>
        /// Any pointer button clicks here, whereas Unity's Button reacts only to the left button
        /// and also honours a CanvasGroup's interactable flag.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        /// <summary>onValueChanged is raised only on a change.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>Typing is setting text; DeactivateInputField ends the edit.</summary>
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private Text m_TextComponent;

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();

        public Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }

        /// <summary>onValueChanged is raised only when the text changes.</summary>
        public string text
        {
            get => m_Text;
            // The text is stored as given, with no content-type validation and no character limit,
            // both of which Unity's InputField applies when text is set.
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                if (m_TextComponent != null) m_TextComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Raises onEndEdit on every call, whereas Unity's InputField returns at once when the
        /// field is not being edited.
        /// </summary>
        public void DeactivateInputField() => onEndEdit.Invoke(m_Text);
    }
}
