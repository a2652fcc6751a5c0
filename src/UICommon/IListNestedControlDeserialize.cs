/*
 * Hook that lets list controls build their nested child list from a JArray themselves.
 */
namespace UICommon
{
    using System;
    using System.Collections;

    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 列表子控件序列化反序列化接口, 列表控件实现此方法
    /// 当子控件序列化与反序列化不是基于{controlClassName: param}命名方式时 
    /// 可以通过实现此接口 更改反序列化子列表的方式
    /// </summary>
    public interface IListNestedControlDeserialize
    {
        /// <summary>
        /// Receives the member's type and name, any existing list and a capacity, and returns the
        /// resulting IList.
        /// </summary>
        IList OnListNestedControlDeserialize(Type memberType, string memberName, object existingList, int listCapacity, JArray jArray);
    }
}
