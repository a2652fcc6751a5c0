/*
 * Static helpers show a notice through whichever IMessageBox the dependency container has
 * registered, with plain, warning and error shortcuts. Every string overload funnels into
 * Send(title, message, type), which drops new notices while one is still open and reopens when the
 * box invokes the callback.
 */
using System;
using OwnBuilt.UI;
using Autofac;
using UICommon.UI;
using Autofac.Core;
using Tomato.Events;

namespace UICommon.Editor
{
    /// <summary>
    /// Defaults for title, content and an OK button type, used when a caller sends a Message
    /// without setting them.
    /// </summary>
    public class Message
    {
        public string Title = "提示";
        public string Content = "这是提示的内容";
        public MessageBoxDefaultType Type = MessageBoxDefaultType.OK;

        public Action<int> CallBack = null;

    }
    public class NotifyMessage
    {
        /// <summary>
        /// One shared instance is overwritten on every string send, so its fields hold only the
        /// latest notice.
        /// </summary>
        private static readonly Message Message = new Message();
        private static bool _isCanSend = true;
        public static void Send(string message)
        {
            Send("提示", message, MessageBoxDefaultType.OK);
        }

        public static void SendWarning(string message)
        {
            Send("警告", message, MessageBoxDefaultType.OK);
        }

        public static void SendError(string message)
        {
            Send("出错了", message, MessageBoxDefaultType.OK);
        }

        public static void Send(string title, string message, MessageBoxDefaultType type)
        {
            if (!_isCanSend) return;
            // The gate closes only while a registered message box shows the notice, and opens
            // again if showing it throws.
            _isCanSend = !DependencyInjection.Container.IsRegistered<IMessageBox>();

            Message.Title = title;
            Message.Content = message;
            Message.Type = type;
            // Any button index reported by the message box reopens the gate for the next notice.
            Message.CallBack = index => { _isCanSend = true; };
            try
            {
                Send(Message);
            }
            catch
            {
                _isCanSend = true;
                throw;
            }
        }

        public static void Send(Message message)
        {
            IContainer di = DependencyInjection.Container;
            // With no IMessageBox registered, the notice is silently dropped.
            if (di.IsRegistered<IMessageBox>())
            {
                IMessageBox messageBox = di.Resolve<IMessageBox>();
                messageBox.Show(message.Title, message.Content, message.Type, message.CallBack);
            }
        }
    }



}
