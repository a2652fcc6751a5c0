/*
 * Filters JSON properties by name for the types that CanFilter accepts.
 */
using System;

namespace Common.Serialize
{
    public interface IJsonPropertyFilter
    {
        bool CanFilter(Type type);

        /// <summary>
        /// 当Filter返回true的时候,把Property过滤掉
        /// </summary>
        bool Filter(string propertyName);
    }
}
