/*
 * Keeps a last-in-first-out stack of control handlers in one shared instance, so the most recently
 * pushed handler stays on top until it is popped or cleared.
 */
using Autofac;
using System;
using System.Collections.Generic;

namespace Common.Serialize
{
    /// <summary>
    /// 分支处理优先级控制器
    /// 先打开的分支一直保持着它的状态，直到被关闭（功能与UITools上下文类似）
    /// </summary>
    [Register(Singleton = true)]
    public class ControlListHandlerManager : IControlListHandlerManager
    {
        public void Push(global::Common._evbevelControl.IControl handler)
        {
            // Nulls are refused here, so every stored handler is non-null.
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            _stack.Push(handler);
        }

        /// <summary>
        /// On an empty stack, Stack.Pop throws InvalidOperationException.
        /// </summary>
        public global::Common._evbevelControl.IControl Pop() => _stack.Pop();

        public global::Common._evbevelControl.IControl Peek()
        {
            if (_stack.Count == 0) throw new Exception("栈是空的");
            return _stack.Peek();
        }

        public int Count => _stack.Count;

        public void Clear() => _stack.Clear();

        private Stack<global::Common._evbevelControl.IControl> _stack = new Stack<global::Common._evbevelControl.IControl>();
    }
}
