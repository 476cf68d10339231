/*
 * Wraps the MVVM Light default messenger so an EHREntityDescriptor travels under the
 * EntityViewMessage token; only handlers registered with that token receive it.
 */
using VELVOVO.EHRDisplay.Common;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class EntityViewMessage
    {
        public static void Send(EHREntityDescriptor msg)
        {
            Messenger.Default.Send<EHREntityDescriptor>(msg, MessageType.EntityViewMessage);
        }
        public static void SendAsync(EHREntityDescriptor msg)
        {
            // Returns at once; handlers then run on a thread-pool thread, not on the UI thread.
            ThreadPool.QueueUserWorkItem(obj => Send(msg));
        }
        public static void Register(object recipient, Action<EHREntityDescriptor> action)
        {
            Messenger.Default.Register<EHREntityDescriptor>(recipient, MessageType.EntityViewMessage, action);
        }
    }
}
