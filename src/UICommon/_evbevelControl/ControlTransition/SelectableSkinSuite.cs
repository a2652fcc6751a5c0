/*
 * Skin description for a selectable's three interactive sprites: one asset name per state plus a
 * default pack identifier that all three share. When applied, it registers an AssetSprite for each
 * state against the matching property of the selectable's AssetSpriteBlock, built from those
 * strings and given the Image category.
 */
using NAssetsDatabase;
using UnityEngine;
using UnityEngine.UI;

namespace UICommon._evbevelControl.ControlTransition 
{
    public class SelectableSkinSuite : SkinSuiteBase
    {
        /// <summary>
        /// 默认皮肤包id
        /// </summary>
        public override string DefaultIdentifier { get; set; } = string.Empty;

        /// <summary>
        /// 高亮态贴图（对应Selectable贴图）
        /// </summary>
        public string Highlight { get; set; } = string.Empty;

        /// <summary>
        /// 按压态图片（对应Button贴图）
        /// </summary>
        public string Pressed { get; set; } = string.Empty;

        /// <summary>
        /// 禁用态图片（对应Button贴图）
        /// </summary>
        public string Disable { get; set; } = string.Empty;

        /// <summary>
        /// 交互控件 
        /// </summary>
        private readonly ControlSelectable _selectable;
        
        /// <summary>
        /// Because the constructor rejects null and the field is readonly, _selectable is always
        /// set by the time OnApply runs.
        /// </summary>
        public SelectableSkinSuite(ControlSelectable selectable)
        {
            if (selectable == null)
            {
                throw new System.ArgumentNullException("selectable");
            }
            _selectable = selectable;
        }

        /// <summary>
        /// Each call builds new AssetSprite instances, so the Highlight, Pressed and Disable values
        /// are read at apply time. Any state left at its string.Empty default yields an AssetSprite
        /// with an empty asset name.
        /// </summary>
        protected override void OnApply(GameObject target)
        {
            if (target == null) throw new System.ArgumentNullException("target");
            if (_selectable == null) throw new System.ArgumentNullException("需要先调用SetSelectable设置selectable");

            // Property names are passed as plain strings, so the compiler does not catch a rename
            // of AssetSpriteBlock's properties here. The same holds for the other two calls.
            RegisterAsSkin(_selectable.AssetSpriteBlock, "AssetHighlightSprite",
                new AssetSprite
                {
                    PackIdentifier = DefaultIdentifier,
                    Asset = Highlight,
                    Category = Category.Image,
                });

            RegisterAsSkin(_selectable.AssetSpriteBlock, "AssetPressedSprite",
                new AssetSprite
                {
                    PackIdentifier = DefaultIdentifier,
                    Asset = Pressed,
                    Category = Category.Image,
                });

            RegisterAsSkin(_selectable.AssetSpriteBlock, "AssetDisableSprite",
                new AssetSprite
                {
                    PackIdentifier = DefaultIdentifier,
                    Asset = Disable,
                    Category = Category.Image,
                });
        }
    }
}
