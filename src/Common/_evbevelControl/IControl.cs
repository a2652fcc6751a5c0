namespace Common._evbevelControl
{
    using System;
    using Newtonsoft.Json.Linq;
    using UICommon._evbevelControl;
    using UnityEngine;

    /// <summary>
    /// EVBEVELControl的基础接口
    /// </summary>
    public interface IControl
    {
        /// <summary>
        /// 是否用独立摄像机拍摄
        /// </summary>
        bool UseStageEditor { get; set; }

        /// <summary>
        /// 是否是3dp控件
        /// </summary>
        bool Is3dpControl { get; }

        /// <summary>
        /// 内部控件
        /// </summary>
        bool IsInternalControl { get; }

        /// <summary>
        /// 层级
        /// </summary>
        int LayerIndex { get; set; }

        /// <summary>
        /// 控件名称
        /// </summary>
        string Name { get; set; }

        string LayerName { get; set; }

        /// <summary>
        /// The control that represents this control's scene node.
        /// </summary>
        IControl SceneNodeControl { get; }

        float Alpha { get; set; }

        /// <summary>
        /// 布局属性
        /// </summary>
        UICommon._evbevelControl.ControlLayout ControlLayout{get;set;}

        [Obsolete("NameChangedEvent has been deprecated. Do not use it any more!")]
        event Action<string> NameChangedEvent;

        /// <summary>
        /// 控件data字段，用于存储控件特有的数据
        /// </summary>
        string Data { get; set; }

        /// <summary>
        /// Lower-case name so that MonoBehaviour.gameObject can satisfy this member.
        /// </summary>
        GameObject gameObject { get; }

        /// <summary>
        /// 3dp控件序列化回调
        /// </summary>
        void OnSerialize();

        /// <summary>
        /// 控件添加子控件
        /// </summary>
        /// <param name="child">子控件对象</param>
        /// <returns>如果添加成功，则返回True，否则False</returns>
        bool AddChild(IControl child);

        /// <summary>
        /// 删除子控件
        /// </summary>
        /// <param name="child">子控件对象</param>
        void RemoveChild(IControl child);

        /// <summary>
        /// 获取挂载容器
        /// </summary>
        GameObject GetMountPoint();
    }
}
