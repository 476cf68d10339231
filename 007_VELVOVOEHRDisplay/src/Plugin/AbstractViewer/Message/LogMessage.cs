/*
 * Static helpers that send and subscribe to log messages through the default messenger, using
 * MessageType.LogMessage to match senders and receivers.
 */
namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.Message
{
    using System;
    using System.Threading;

    public static class LogMessage
    {
        public static void Send()
        {
            Messenger.Default.Send<MessageType>(MessageType.LogMessage);
        }

        /// <summary>
        /// Sends the same message from a pool thread, so the caller returns at once.
        /// </summary>
        public static void SendAsync()
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                Send();
            });
        }

        public static void Register(object recipient, Action<string> action)
        {
            Messenger.Default.Register<string>(recipient, action, MessageType.LogMessage);
        }
    }
}
