/*
 * Lets a non-list control deserialize one nested child from a JObject, given the member's type and
 * name.
 */
namespace UICommon._evbevelControl
{
    using System;

    using global::Common._evbevelControl;

    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 子控件序列化反序列化接口，非列表控件使用
    /// 当子控件序列化与反序列化不是基于{controlClassName: param}命名方式时，提供子控件接口的实现方式
    /// 以实现反序列化方法
    /// </summary>
    public interface INestedContrtolDeserialize
    {
        IControl OnNestedControlDeserialize(Type memberType, string memberName, JObject jObject);
    }
}
