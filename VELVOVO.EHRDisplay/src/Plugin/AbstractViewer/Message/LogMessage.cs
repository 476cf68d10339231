/*
 * Static helpers that send and subscribe to log messages through the default messenger: the text
 * is the message and MessageType.LogMessage the token that matches senders and receivers.
 */
namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.Message
{
    using System;
    using System.Threading;
    using GalaSoft.MvvmLight.Messaging;

    public static class LogMessage
    {
        public static void Send(string message)
        {
            Messenger.Default.Send<string>(message, MessageType.LogMessage);
        }

        /// <summary>
        /// Sends the same message from a pool thread, so the caller returns at once.
        /// </summary>
        public static void SendAsync(string message)
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                Send(message);
            });
        }

        public static void Register(object recipient, Action<string> action)
        {
            Messenger.Default.Register<string>(recipient, MessageType.LogMessage, action);
        }
    }
}
