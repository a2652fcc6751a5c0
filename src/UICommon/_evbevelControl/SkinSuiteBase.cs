using NAssetsDatabase;
using UnityEngine;

namespace UICommon._evbevelControl
{
    /// <summary>
    /// A set of skin entries that applies its sprites to a control's AssetSprite properties.
    /// </summary>
    public abstract class SkinSuiteBase : ISkinSuiteBase
    {
        /// <summary>
        /// 默认皮肤包id
        /// </summary>
        public abstract string DefaultIdentifier { get; set; }

        public void ForceApply(GameObject target)
        {
            OnApply(target);
        }

        protected abstract void OnApply(GameObject target);

        /// <summary>
        /// Applies the skin's pack, asset and category to the owner's AssetSprite property of that
        /// name.
        /// </summary>
        protected void RegisterAsSkin(object owner, string propertyName, AssetSprite skin)
        {
            var assetSprite = (AssetSprite)owner.GetType().GetProperty(propertyName).GetValue(owner);
            assetSprite.Apply(skin);
        }
    }
}
