/*
 * Wraps the default MVVM Light messenger to broadcast an entity descriptor under the close token.
 * Only recipients registered with that same token receive it.
 */
using VELVOVO.EHRDisplay.Common;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class EntityCloseMessage
    {
        public static void Send(EHREntityDescriptor msg)
        {
            Messenger.Default.Send<EHREntityDescriptor>(msg, MessageType.EntityCloseMessage);
        }

        public static void SendAsync(EHREntityDescriptor msg)
        {
            // The handlers then run on a thread-pool thread, so any handler that touches the UI
            // must dispatch to the UI thread.
            ThreadPool.QueueUserWorkItem(obj => Send(msg));
        }

        public static void Register(object recipient, Action<EHREntityDescriptor> action)
        {
            Messenger.Default.Register<EHREntityDescriptor>(recipient, MessageType.EntityCloseMessage, action);
        }
    }
}
