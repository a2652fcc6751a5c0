/*
 * Wraps a Unity Selectable so the inspector can edit its navigation mode, interactability,
 * transition type, state sprites and state colors. The constructor forces the sprite swap
 * transition, creates an AssetSpriteBlock on the same GameObject and subscribes to its sprite
 * events and to the ColorBlock's color events. Each handler copies the new value into the
 * Selectable's SpriteState or ColorBlock and then re-raises it on this class's own event.
 * AdjustColor runs as a task after construction and after each transition change, and it reapplies
 * the normal color to the Image's CanvasRenderer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Inspector.UI;
using UICommon.Inspector;
using JetBrains.Annotations;
using Newtonsoft.Json;
using OwnBuilt.UI;
using UnityEngine;
using UnityEngine.UI;

namespace UICommon._evbevelControl.ControlTransition
{
    public class ControlSelectable
    {
        /// <summary>
        /// Non-null once constructed, and every property reads and writes straight through it.
        /// </summary>
        private readonly Selectable _source;

        /// <summary>
        /// 导航模式
        /// </summary>
        [HideIn_Inspector]
        public Navigation.Mode NavigationMode
        {
            get { return _source.navigation.mode; }
            set
            {
                // Navigation is a struct, so the copy is edited and assigned back; assigning to
                // _source.navigation.mode directly would not compile.
                Navigation nav = _source.navigation;
                nav.mode = value;
                _source.navigation = nav;
            }
        }

        /// <summary>
        /// DefaultValue is only metadata, and the live value always comes from the Selectable.
        /// </summary>
        [DefaultValue(true)]
        public bool Interactable
        {
            get { return _source.interactable; }
            set { _source.interactable = value; }
        }

        /// <summary>
        /// 过渡方式
        /// </summary>
        public Selectable.Transition TranstionType
        {
            get { return _source.transition; }
            set
            {
                _source.transition = value;
                // Passes a fresh AdjustColor iterator, so each change starts its own 0.5 second
                // delay.
                global::Common.Task.CreateTask(AdjustColor(), true);
            }
        }

        /// <summary>
        /// 交互贴图
        /// </summary>
        [InspectorLabel("交互贴图")]
        public AssetSpriteBlock AssetSpriteBlock { get; set; }

        /// <summary>
        /// The defaults in 0–255 terms are white for normal, 245 grey for highlight, 200 grey for
        /// pressed, and 200 grey at alpha 128 for disabled.
        /// </summary>
        [InspectorLabel("交互颜色")]
        public OwnBuilt.UI.ColorBlock ColorBlock { get; set; } = new OwnBuilt.UI.ColorBlock()
        {
            NormalColor = new Color(1f, 1f, 1f, 1f),
            HightLightColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f),
            PressColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 1f),
            DisableColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5019608f),
        };

        /// <summary>
        /// 贴图改变事件
        /// </summary>
        [JsonIgnore]
        public SpriteValueChange OnSpriteValueChanged = new SpriteValueChange();

        /// <summary>
        /// 色值改变事件
        /// </summary>
        [JsonIgnore]
        public ColorChangeEvent OnColorValueChanged = new ColorChangeEvent();

        public ControlSelectable([NotNull]Selectable source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }

            _source = source;
            // Forcing SpriteSwap makes the transition use the SpriteState that OnSpriteChanged
            // fills in.
            _source.transition = Selectable.Transition.SpriteSwap;

            AssetSpriteBlock = new AssetSpriteBlock(source.gameObject);
            AssetSpriteBlock.OnSpritePathChanged.AddListener(OnSpriteChanged);
            // Only the AssetSpriteBlock and the ColorBlock present at construction get these
            // listeners, so instances assigned later through the setters are not subscribed.
            ColorBlock.OnColorChangeEvent.AddListener(OnColorChanged);

            global::Common.Task.CreateTask(AdjustColor(), true);
        }

        //非第一次改色, 一段时间后所有交互态控件均属性为第一次设置的色值, 以下操作为bug修复方法
        //导致原因不明, 可能数由于绑定监听引起的内存问题, 或引擎的bug
        private IEnumerator AdjustColor()
        {
            yield return new WaitForSeconds(0.5f);

            // The Selectable may be destroyed during the wait, and Unity's overloaded == makes a
            // destroyed object compare equal to null, so the coroutine stops here.
            if (_source == null)
            {
                yield break;
            }

            var image = _source.GetComponent<Image>();
            if (image != null)
            {
                // Writes the normal color straight to the CanvasRenderer without going through the
                // color tint transition.
                image.canvasRenderer.SetColor(_source.colors.normalColor);
            }
        }

        private void OnSpriteChanged(Sprite sprite, TranstionStaus status)
        {
            // SpriteState is a struct, so it is copied, edited and assigned back at the end, or
            // the change would be lost.
            SpriteState spriteState = _source.spriteState;

            // Normal and any other state fall through, and the state is written back unchanged;
            // the AssetSpriteBlock wired in the constructor never raises Normal.
            switch (status)
            {
                case TranstionStaus.Highlighted:
                    spriteState.highlightedSprite = sprite;
                    break;
                case TranstionStaus.Pressed:
                    spriteState.pressedSprite = sprite;
                    break;
                case TranstionStaus.Disabled:
                    spriteState.disabledSprite = sprite;
                    break;
            }

            _source.spriteState = spriteState;

            // Raised after the Selectable is updated, so listeners see the new sprite already
            // applied.
            OnSpriteValueChanged?.Invoke(sprite, status);
        }

        private void OnColorChanged(Color color, TranstionStaus status)
        {
            // Same copy, edit and assign-back pattern, because UnityEngine.UI.ColorBlock is also a
            // struct.
            var colors = _source.colors;

            // Selected and any other state match no case and leave the colors untouched.
            switch (status)
            {
                case TranstionStaus.Normal:
                    colors.normalColor = color;
                    break;
                case TranstionStaus.Highlighted:
                    colors.highlightedColor = color;
                    break;
                case TranstionStaus.Pressed:
                    colors.pressedColor = color;
                    break;
                case TranstionStaus.Disabled:
                    colors.disabledColor = color;
                    break;
            }

            _source.colors = colors;

            // Raised after the assignment, so listeners see the Selectable already recolored.
            OnColorValueChanged?.Invoke(color, status);
        }
    }
}
