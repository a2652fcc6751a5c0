/*
 * Keeps one shared runtime mode, starting at None, and notifies subscribers when it changes.
 */
using Autofac;
using System;

namespace Common
{
    [Register(Singleton = true)]
    public class Runtime : IRuntime
    {
        public event Action<RuntimeMode> RuntimeContextChangedEvent;

        public RuntimeMode Mode
        {
            get => _mode;
            set
            {
                // Reassigning the same mode returns early, so no event fires.
                if (_mode == value) return;
                _mode = value;
                RuntimeContextChangedEvent?.Invoke(value);
            }
        }

        private RuntimeMode _mode = RuntimeMode.None;
    }
}
