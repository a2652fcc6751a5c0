/*
 * Minimal contract with one read-only GameObject property and no setter.
 */
using UnityEngine;

namespace Common.Common
{
    public interface IUiScreen
    {
        /// <summary>
        /// 获取舞台根对象
        /// </summary>
        GameObject UiRoot { get; }
    }
}
