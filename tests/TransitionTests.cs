/*
 * Tests check that the transition controls pass their settings through to a Unity Selectable and
 * raise their change events. Each test builds its objects in a scene that the SceneTest base
 * empties before and after it. Listeners record every event as a (value, state) pair, so the
 * assertions check both what was raised and in what order. Most tests then read the same values
 * back from the Selectable itself.
 */
using System;
using System.Collections.Generic;
using NAssetsDatabase;
using OwnBuilt.UI;
using UICommon._evbevelControl.ControlTransition;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIDesigner.Tests
{
    public class TransitionTests : SceneTest
    {
        /// <summary>
        /// Opaque primaries and black differ from each other, so a colour that lands in the wrong
        /// state slot fails the tuple comparisons.
        /// </summary>
        private static readonly Color Red = new Color(1f, 0f, 0f, 1f);
        private static readonly Color Black = new Color(0f, 0f, 0f, 1f);
        private static readonly Color Green = new Color(0f, 1f, 0f, 1f);
        private static readonly Color Blue = new Color(0f, 0f, 1f, 1f);

        /// <summary>
        /// Every sprite comes from the same pack, and only the asset name changes; the assertions
        /// find each loaded sprite by a name equal to this asset string.
        /// </summary>
        private static AssetSprite Skin(string asset) => new AssetSprite { PackIdentifier = "skins/default", Asset = asset };

        /// <summary>
        /// The Image is added so that the Selectable has a canvasRenderer, which the timing test
        /// reads.
        /// </summary>
        private static Selectable Selectable() => UiObject("Button", null, typeof(Image), typeof(Selectable)).GetComponent<Selectable>();

        [Fact]
        public void ControlSelectableDrivesItsSelectable()
        {
            // The constructor rejects a null Selectable, and building a valid one switches its
            // transition to SpriteSwap.
            Assert.Throws<ArgumentNullException>(() => new ControlSelectable(null));
            var selectable = Selectable();
            var control = new ControlSelectable(selectable);
            Assert.Equal(UnityEngine.UI.Selectable.Transition.SpriteSwap, selectable.transition);

            control.NavigationMode = Navigation.Mode.Vertical;
            control.Interactable = false;
            Assert.Equal(Navigation.Mode.Vertical, selectable.navigation.mode);
            Assert.False(selectable.interactable);

            var colors = new List<(Color, TranstionStaus)>();
            // Each ColorBlock setter raises exactly one event tagged with its own state, and
            // writes the matching field of selectable.colors.
            control.OnColorValueChanged.AddListener((c, s) => colors.Add((c, s)));
            control.ColorBlock.NormalColor = Red;
            control.ColorBlock.HightLightColor = Green;
            control.ColorBlock.PressColor = Blue;
            control.ColorBlock.DisableColor = Black;
            Assert.Equal(new[] { (Red, TranstionStaus.Normal), (Green, TranstionStaus.Highlighted), (Blue, TranstionStaus.Pressed), (Black, TranstionStaus.Disabled) }, colors);
            Assert.Equal((Red, Green, Blue, Black), (selectable.colors.normalColor, selectable.colors.highlightedColor, selectable.colors.pressedColor, selectable.colors.disabledColor));

            var sprites = new List<(string, TranstionStaus)>();
            control.OnSpriteValueChanged.AddListener((sprite, s) => sprites.Add((sprite.name, s)));
            // The normal sprite is never set here, so only three events are expected.
            control.AssetSpriteBlock.AssetHighlightSprite.Apply(Skin("hover"));
            control.AssetSpriteBlock.AssetPressedSprite.Apply(Skin("down"));
            control.AssetSpriteBlock.AssetDisableSprite.Apply(Skin("grey"));
            Assert.Equal(new[] { ("hover", TranstionStaus.Highlighted), ("down", TranstionStaus.Pressed), ("grey", TranstionStaus.Disabled) }, sprites);
            var state = selectable.spriteState;
            Assert.Equal(("hover", "down", "grey"), (state.highlightedSprite.name, state.pressedSprite.name, state.disabledSprite.name));
        }

        [Fact]
        public void CanvasRendererTakesTheNormalColourHalfASecondAfterCreationOrATransitionChange()
        {
            var selectable = Selectable();
            var renderer = selectable.GetComponent<Image>().canvasRenderer;
            var control = new ControlSelectable(selectable);
            control.ColorBlock.NormalColor = Red;
            renderer.SetColor(Black);
            // Two 0.3 s frames bracket the delay: at 0.3 s the renderer still shows Black, and by
            // 0.6 s it shows the Red normal colour.
            EngineLoop.Frame(0.3f);
            Assert.Equal(Black, renderer.GetColor());
            EngineLoop.Frame(0.3f);
            Assert.Equal(Red, renderer.GetColor());

            renderer.SetColor(Black);
            // Changing the transition type schedules the normal colour again, so one 0.6 s frame
            // after the change brings back Red.
            control.TranstionType = UnityEngine.UI.Selectable.Transition.ColorTint;
            Assert.Equal(UnityEngine.UI.Selectable.Transition.ColorTint, selectable.transition);
            EngineLoop.Frame(0.6f);
            Assert.Equal(Red, renderer.GetColor());

            renderer.SetColor(Black);
            // With the transition set to None and the Selectable destroyed, 0.6 s later the
            // renderer still shows Black: nothing writes the colour back.
            control.TranstionType = UnityEngine.UI.Selectable.Transition.None;
            UnityEngine.Object.Destroy(selectable);
            EngineLoop.Frame(0.6f);
            Assert.Equal(Black, renderer.GetColor());
        }

        [Fact]
        public void AssetSpriteFourBlockReportsEachStateAndSkipsEmptyReferences()
        {
            // Each of the four references reports once with its own state, and the same asset may
            // be used for more than one state.
            Assert.Throws<ArgumentNullException>(() => new AssetSpriteFourBlock(null));
            var block = new AssetSpriteFourBlock(new GameObject("target"));
            var heard = new List<(string, TranstionStaus)>();
            block.OnSpritePathChanged.AddListener((sprite, s) => heard.Add((sprite.name, s)));

            block.AssetNormalSprite.Apply(Skin("hover"));
            block.AssetHighlightSprite.Apply(Skin("down"));
            block.AssetPressedSprite.Apply(Skin("grey"));
            block.AssetDisableSprite.Apply(Skin("hover"));
            // An empty AssetSprite raises no event, so four entries are expected rather than five,
            // yet it still clears the Sprite to null.
            block.AssetDisableSprite.Apply(new AssetSprite());

            Assert.Equal(new[] { ("hover", TranstionStaus.Normal), ("down", TranstionStaus.Highlighted), ("grey", TranstionStaus.Pressed), ("hover", TranstionStaus.Disabled) }, heard);
            Assert.Null(block.AssetDisableSprite.Sprite);
        }

        [Fact]
        public void SpritePathBlockReportsEachPathWithItsState()
        {
            var block = new SpritePathBlock();
            var heard = new List<(string, TranstionStaus)>();
            block.OnSpritePathChanged.AddListener((path, s) => heard.Add((path, s)));

            // Unlike the four-state blocks, this block also has a Selected slot, and each of its
            // five setters raises its path with its own state.
            block.NormalSpritePath = "n";
            block.SelectedSpritePath = "s";
            block.HightLightSpritePath = "h";
            block.PressSpritePath = "p";
            block.DisableSpritePath = "d";

            Assert.Equal(new[] { ("n", TranstionStaus.Normal), ("s", TranstionStaus.Selected), ("h", TranstionStaus.Highlighted), ("p", TranstionStaus.Pressed), ("d", TranstionStaus.Disabled) }, heard);
            // Joining the five getters checks in a single assertion that each one returns what was
            // set.
            Assert.Equal("nshpd", block.NormalSpritePath + block.SelectedSpritePath + block.HightLightSpritePath + block.PressSpritePath + block.DisableSpritePath);
        }

        [Fact]
        public void SelectableSkinSuiteAppliesTheSkinPackSprites()
        {
            var selectable = Selectable();
            // The suite holds a pack identifier and three asset names; ForceApply loads them onto
            // the target's sprite state.
            var suite = new SelectableSkinSuite(new ControlSelectable(selectable))
            {
                DefaultIdentifier = "skins/default",
                Highlight = "hover",
                Pressed = "down",
                Disable = "grey",
            };

            suite.ForceApply(selectable.gameObject);

            var state = selectable.spriteState;
            Assert.Equal(("hover", "down", "grey"), (state.highlightedSprite.name, state.pressedSprite.name, state.disabledSprite.name));
            // ForceApply rejects a null GameObject even after it has succeeded once.
            Assert.Throws<ArgumentNullException>(() => suite.ForceApply(null));
        }
    }
}
