using System.Collections.Generic;
using UnityEngine;

namespace UICommon.Fonts
{
    /// <summary>
    /// 设计稿内部字体加载接口，灵图编辑模式下用工程配置的字体，播放时用游戏引入的字体
    /// </summary>
    public interface IFontManager
    {
        /// <summary>
        /// 提供MessageBox的字体相对路径
        /// </summary>
        List<string> GetFontAliasList();

        /// <summary>
        /// 外部字体引用
        /// </summary>
        List<string> GetExternFontAliasList();

        /// <summary>
        /// 根据字体别名获取字体对象
        /// </summary>
        Font GetFont(string fontAlisa);
    }
}
