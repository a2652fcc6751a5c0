/*
 * Groups three sprite slots, for the highlighted, pressed and disabled states, and turns each
 * slot's apply callback into one OnSpritePathChanged event tagged with the matching
 * TranstionStaus. The constructor wires every slot against the target GameObject.
 * ControlSelectable listens to this event and copies each sprite into the Selectable's
 * SpriteState. It has no slot for the normal state.
 */
using Inspector.UI;
using UICommon.Inspector;
using NAssetsDatabase;
using Newtonsoft.Json;
using OwnBuilt.UI;
using UnityEngine;

namespace UICommon._evbevelControl.ControlTransition
{
    [System.Serializable]
    public class AssetSpriteBlock
    {
        /// <summary>
        /// 高亮态贴图（对应Selectable贴图）
        /// </summary>
        [InspectorLabel("<b>高亮态</b>")]
        public AssetSprite AssetHighlightSprite => _assetHighlight;

        /// <summary>
        /// 按压态图片（对应Button贴图）
        /// </summary>
        [InspectorLabel("<b>按压态</b>")]
        public AssetSprite AssetPressedSprite => _assetPressed;

        /// <summary>
        /// 禁用态图片（对应Button贴图）
        /// </summary>
        [InspectorLabel("<b>灰态</b>")]
        public AssetSprite AssetDisableSprite => _assetDisable;

        /// <summary>
        /// Readonly and created inline, so each slot exists before the constructor wires its
        /// callbacks, and it is never replaced afterwards.
        /// </summary>
        private readonly AssetSprite _assetHighlight = new AssetSprite();

        private readonly AssetSprite _assetPressed = new AssetSprite();

        private readonly AssetSprite _assetDisable = new AssetSprite();

        /// <summary>
        /// 图片引用改变事件
        /// </summary>
        [JsonIgnore] public SpriteValueChange OnSpritePathChanged = new SpriteValueChange();

        public AssetSpriteBlock(GameObject target)
        {
            // A null target is rejected before any slot is wired.
            if (target == null) throw new System.ArgumentNullException("target");
            _assetHighlight.SetApplyCallback(target,
                () =>
                {
                    // The null-conditional operator covers the public event field being set to
                    // null later, and the sprite is read from the slot at the moment the callback
                    // runs.
                    OnSpritePathChanged?.Invoke(_assetHighlight.Sprite, TranstionStaus.Highlighted);
                }, () => { });

            _assetPressed.SetApplyCallback(target,
              () =>
              {
                  OnSpritePathChanged?.Invoke(_assetPressed.Sprite, TranstionStaus.Pressed);
              }, () => { });

            _assetDisable.SetApplyCallback(target,
             () =>
             {
                 OnSpritePathChanged?.Invoke(_assetDisable.Sprite, TranstionStaus.Disabled);
             }, () => { });
        }
    }
}
