/*
 * Holds four state colours. Each setter stores the colour first and then raises OnColorChangeEvent
 * with the new colour and the setter's state, so listeners reading the property already see the
 * new value. A setter raises the event even when the colour is unchanged, and no setter uses the
 * Selected state.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace OwnBuilt.UI
{
    /// <summary>
    /// 交互颜色: one colour per state; setting one raises OnColorChangeEvent with it and its state.
    /// </summary>
    public class ColorBlock
    {
        private Color _normalColor;
        private Color _hightLightColor;
        private Color _pressColor;
        private Color _disableColor;

        public Color NormalColor
        {
            get { return _normalColor; }
            set
            {
                _normalColor = value;
                // This fires on every assignment, including when a serializer sets the property
                // during deserialization.
                OnColorChangeEvent.Invoke(value, TranstionStaus.Normal);
            }
        }

        public Color HightLightColor
        {
            get { return _hightLightColor; }
            set
            {
                _hightLightColor = value;
                OnColorChangeEvent.Invoke(value, TranstionStaus.Highlighted);
            }
        }

        public Color PressColor
        {
            get { return _pressColor; }
            set
            {
                _pressColor = value;
                OnColorChangeEvent.Invoke(value, TranstionStaus.Pressed);
            }
        }

        public Color DisableColor
        {
            get { return _disableColor; }
            set
            {
                _disableColor = value;
                OnColorChangeEvent.Invoke(value, TranstionStaus.Disabled);
            }
        }

        /// <summary>
        /// 色值改变事件
        /// </summary>
        [JsonIgnore] public ColorChangeEvent OnColorChangeEvent = new ColorChangeEvent();
    }
}
