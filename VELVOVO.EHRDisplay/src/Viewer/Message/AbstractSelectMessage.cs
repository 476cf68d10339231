/*
 * Wraps the MVVM Light default messenger so a SeriesDescriptor travels under the
 * AbstractSelectMessage token; only handlers registered with that token receive it.
 */
using VELVOVO.EHRDisplay.Common;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class AbstractSelectMessage
    {
        public static void Send(SeriesDescriptor msg)
        {
            Messenger.Default.Send<SeriesDescriptor>(msg, MessageType.AbstractSelectMessage);
        }
        public static void SendAsync(SeriesDescriptor msg)
        {
            // Returns at once; handlers then run on a thread-pool thread, not on the UI thread.
            ThreadPool.QueueUserWorkItem(obj => Send(msg));
        }
        public static void Register(object recipient, Action<SeriesDescriptor> action)
        {
            Messenger.Default.Register<SeriesDescriptor>(recipient, MessageType.AbstractSelectMessage, action);
        }
    }
}
