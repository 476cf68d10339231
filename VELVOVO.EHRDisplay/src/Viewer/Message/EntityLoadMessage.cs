/*
 * Sends a list of image sets under the load token through the default messenger. The send happens
 * either at once on the caller's thread or later from the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using VELVOVO.EHRDisplay.RadCore.Net;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class EntityLoadMessage
    {
        public static void Send(List<ImageSet> msg)
        {
            Messenger.Default.Send<List<ImageSet>>(msg, MessageType.EntityLoadMessage);
        }

        public static void SendAsync(List<ImageSet> msg)
        {
            SendAsync(msg, 0);
        }

        public static void SendAsync(List<ImageSet> msg, int delayInSeconds)
        {
            ThreadPool.QueueUserWorkItem(obj => {
                // A delay of 3 makes the pool thread sleep for 3000 ms before sending. Zero or a
                // negative value sends without waiting.
                if (delayInSeconds > 0)
                {
                    Thread.Sleep(delayInSeconds * 1000);
                }
                Send(msg);
            });
        }

        public static void Register(object recipient, Action<List<ImageSet>> action)
        {
            Messenger.Default.Register<List<ImageSet>>(recipient, MessageType.EntityLoadMessage, action);
        }
    }
}
