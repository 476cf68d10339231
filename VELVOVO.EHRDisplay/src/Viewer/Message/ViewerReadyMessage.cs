/*
 * Broadcasts the ready value of MessageType through the default messenger without a token.
 */
using System;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class ViewerReadyMessage
    {
        public static void Send()
        {
            Messenger.Default.Send<MessageType>(MessageType.ViewerReadyMessage);
        }

        public static void SendAsync()
        {
            ThreadPool.QueueUserWorkItem(obj => Send());
        }

        /// <summary>
        /// Because no token is used, the action receives every untokened MessageType message, not
        /// just the ready one.
        /// </summary>
        public static void Register(object recipient, Action<MessageType> action)
        {
            Messenger.Default.Register<MessageType>(recipient, action);
        }
    }
}
