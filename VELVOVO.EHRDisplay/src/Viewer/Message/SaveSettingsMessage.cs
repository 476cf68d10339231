/*
 * Wraps the MVVM Light default messenger for the save-settings signal, whose payload is the
 * MessageType value itself; Send runs handlers on the caller's thread.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class SaveSettingsMessage
    {
        public static void Send()
        {
            Messenger.Default.Send(MessageType.SaveSettingsMessage, MessageType.SaveSettingsMessage);
        }
        public static void SendAsync()
        {
            // Returns at once and runs handlers on a thread-pool thread, so UI work inside them
            // has to be moved to the UI thread.
            ThreadPool.QueueUserWorkItem(obj => Send());
        }
        public static void Register(object recipient, Action<MessageType> action)
        {
            Messenger.Default.Register(recipient, MessageType.SaveSettingsMessage, action);
        }
    }
}
