/*
 * Wraps the MVVM Light default messenger for the read-settings signal, whose payload is the
 * MessageType value itself; Send runs handlers on the caller's thread.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class ReadSettingsMessage
    {
        public static void Send()
        {
            Messenger.Default.Send(MessageType.ReadSettingsMessage, MessageType.ReadSettingsMessage);
        }
        public static void Register(object recipient, Action<MessageType> action)
        {
            Messenger.Default.Register(recipient, MessageType.ReadSettingsMessage, action);
        }
    }
}
