/*
 * Four-state variant of the sprite slot group that adds a normal-state slot to the highlighted,
 * pressed and disabled ones. Each slot's apply callback re-raises OnSpritePathChanged with that
 * slot's current sprite and its TranstionStaus, so a listener needs only one handler for every
 * state. The constructor stores the target and then calls AllocSprite once to do the wiring.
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
    public class AssetSpriteFourBlock
    {
        /// <summary>
        /// 常态
        /// </summary>
        [InspectorLabel("<b>常态</b>")]
        public AssetSprite AssetNormalSprite => _assetNormal;

        /// <summary>
        /// 高亮态
        /// </summary>
        [InspectorLabel("<b>高亮态</b>")]
        public AssetSprite AssetHighlightSprite => _assetHighlight;

        /// <summary>
        /// 按压态
        /// </summary>
        [InspectorLabel("<b>按压态</b>")]
        public AssetSprite AssetPressedSprite => _assetPressed;

        /// <summary>
        /// 禁用态图片（对应Button贴图）
        /// </summary>
        [InspectorLabel("<b>灰态</b>")]
        public AssetSprite AssetDisableSprite => _assetDisable;

        /// <summary>
        /// Stored so that AllocSprite can bind all four slots to the same GameObject.
        /// </summary>
        [JsonIgnore]
        private readonly GameObject _target;

        private readonly AssetSprite _assetNormal = new AssetSprite();

        private readonly AssetSprite _assetHighlight = new AssetSprite();

        private readonly AssetSprite _assetPressed = new AssetSprite();

        private readonly AssetSprite _assetDisable = new AssetSprite();

        /// <summary>
        /// 图片引用改变事件
        /// </summary>
        [JsonIgnore] public SpriteValueChange OnSpritePathChanged = new SpriteValueChange();

        public AssetSpriteFourBlock(GameObject target)
        {
            // It throws before storing, so _target is never null once the object is constructed.
            if (target == null)
            {
                throw new System.ArgumentNullException("target");
            }
            _target = target;
            AllocSprite();
        }
        /// <summary>
        /// Must run after _target is assigned, because every slot is bound to it.
        /// </summary>
        private void AllocSprite()
        {
            // The second callback is passed as null here, where AssetSpriteBlock passes an empty
            // lambda instead.
            _assetNormal.SetApplyCallback(_target,
             () =>
             {
                 OnSpritePathChanged?.Invoke(_assetNormal.Sprite, TranstionStaus.Normal);
             }, null);

            _assetHighlight.SetApplyCallback(_target,
               () =>
               {
                   OnSpritePathChanged?.Invoke(_assetHighlight.Sprite, TranstionStaus.Highlighted);
               }, null);

            _assetPressed.SetApplyCallback(_target,
                 () =>
                 {
                     OnSpritePathChanged?.Invoke(_assetPressed.Sprite, TranstionStaus.Pressed);
                 }, null);

            _assetDisable.SetApplyCallback(_target,
               () =>
               {
                   OnSpritePathChanged?.Invoke(_assetDisable.Sprite, TranstionStaus.Disabled);
               }, null);
        }

    }
}
