using UnityEngine;

namespace UICommon._evbevelControl
{
    /// <summary>
    /// 对于标准控件来说，内部控件和外部控件皆可使用，区别在于
    /// 外部控件有数据持久化，而内部控件没有
    /// </summary>
    public interface IDynamicControlSetter
    {
        /// <summary>
        /// 标记内部控件
        /// </summary>
        /// <param name="objControl"></param>
        /// <param name="iinternal"></param>
        void SetInternal(GameObject objControl,bool iinternal);
    }
}
