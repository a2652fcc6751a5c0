using Common._evbevelControl;

using UnityEngine;

namespace UICommon._evbevelControl
{
    /// <summary>
    /// 将标准控件挂挂载3D设计器上
    /// </summary>
    public interface IStandardControlMounter
    {
        /// <summary>
        /// 把工程中已存在控件挂载到模版上
        /// </summary>
        /// <returns>返回挂载后的3dp控件实例</returns>
        IControl Mount(GameObject controlTemplate);
    }
}
