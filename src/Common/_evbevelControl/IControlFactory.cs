namespace Common._evbevelControl
{
    using Autofac;
    using Newtonsoft.Json;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Control工厂方法
    /// </summary>
    public interface IControlFactory
    {
        /// <summary>
        /// 创建3dp控件实例
        /// </summary>
        IControl Create();

        /// <summary>
        /// 把3DP控件挂载到模版上
        /// </summary>
        IControl Mount(GameObject controlTemplate);
    }
}
