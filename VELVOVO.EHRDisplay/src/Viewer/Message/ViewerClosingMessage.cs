/*
 * Wraps the MVVM Light default messenger for the viewer-closing signal, whose payload is the
 * MessageType value itself; Send runs handlers on the caller's thread.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class ViewerClosingMessage
    {
        public static void Send()
        {
            Messenger.Default.Send(MessageType.ViewerClosingMessage, MessageType.ViewerClosingMessage);
        }
        public static void SendAsync()
        {
            // Returns at once, so the caller cannot count on handlers having finished, for example
            // before the viewer goes away.
            ThreadPool.QueueUserWorkItem(obj => Send());
        }
        public static void Register(object recipient, Action<MessageType> action)
        {
            Messenger.Default.Register(recipient, MessageType.ViewerClosingMessage, action);
        }
    }
}
