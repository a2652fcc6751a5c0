/*
 * Holds five sprite path strings, one for each transition state, and announces every assignment
 * through OnSpritePathChanged with the new path and its TranstionStaus. Unlike AssetSpriteBlock it
 * stores plain path strings rather than AssetSprite slots, and it includes the Normal and Selected
 * states. Nothing validates a path, so assigning null stores null and passes null to listeners.
 */
using Inspector.UI;
using OwnBuilt.UI;
using UnityEngine;

namespace UICommon._evbevelControl.ControlTransition
{
    /// <summary>
    /// 标签形式的设置贴图
    /// 适用于以下控件:
    /// 1.复选按钮
    /// 2.列表中的按钮项
    /// </summary>
    [System.Serializable]
    public class SpritePathBlock
    {
        /// <summary>
        /// Starts as string.Empty, so the getter returns null only after null has been assigned.
        /// </summary>
        private string _normalSpritePath = string.Empty;
        /// <summary>
        /// 取消选中的图片
        /// </summary>
        public string NormalSpritePath
        {
            get { return _normalSpritePath; }
            set
            {
                _normalSpritePath = value;
                // Raised on every set, even when the value is unchanged, and only after the field
                // is updated, so a handler that reads the property sees the new path.
                OnSpritePathChanged?.Invoke(value, TranstionStaus.Normal);
            }
        }

        private string _selectedSpritePath = string.Empty;
        /// <summary>
        /// 选中的图片
        /// </summary>
        public string SelectedSpritePath
        {
            get { return _selectedSpritePath; }
            set
            {
                _selectedSpritePath = value;
                // Reports the Selected state, which is separate from Highlighted, and the setter
                // runs in the same store-then-notify order.
                OnSpritePathChanged?.Invoke(value, TranstionStaus.Selected);
            }
        }

        private string _hightLightSpritePath = string.Empty;
        /// <summary>
        /// 高亮态图片
        /// </summary>
        public string HightLightSpritePath
        {
            get { return _hightLightSpritePath; }
            set
            {
                _hightLightSpritePath = value;
                // Reports Highlighted, and a handler that switches on the status must cover each
                // of the five states it wants to react to.
                OnSpritePathChanged?.Invoke(value, TranstionStaus.Highlighted);
            }
        }

        private string _pressSpritePath = string.Empty;
        /// <summary>
        /// 按压态图片
        /// </summary>
        public string PressSpritePath
        {
            get { return _pressSpritePath; }
            set
            {
                _pressSpritePath = value;
                OnSpritePathChanged?.Invoke(value, TranstionStaus.Pressed);
            }
        }

        private string _disableSpritePath = string.Empty;
        /// <summary>
        /// 禁用态图片
        /// </summary>
        public string DisableSpritePath
        {
            get { return _disableSpritePath; }
            set
            {
                _disableSpritePath = value;
                OnSpritePathChanged?.Invoke(value, TranstionStaus.Disabled);
            }
        }

        /// <summary>
        /// 图片引用改变事件
        /// </summary>
        public SpritePathChangeEvent OnSpritePathChanged = new SpritePathChangeEvent();
    }
}
