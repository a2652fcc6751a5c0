/*
 * Tracks the designer's current RuntimeMode and offers an event whose handlers receive a
 * RuntimeMode.
 */
using System;

namespace Common
{
    /// <summary>
    /// 只是执行设计器的不同编辑模式
    /// </summary>
    public interface IRuntime
    {
        event System.Action<RuntimeMode> RuntimeContextChangedEvent;
        RuntimeMode Mode { get; set; }
    }

    public enum RuntimeMode
    {
        /// <summary>
        /// Value 0, so an unset RuntimeMode field reads as None.
        /// </summary>
        None,
        Edit,
        Play,
    }


}
