/*
 * Pairs an entity with one of its series in a Data object and broadcasts it under the display
 * token, so receivers know which series of which entity to show.
 */
using VELVOVO.EHRDisplay.Common;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;

namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public static class EntityDisplayMessage
    {
        public class Data
        {
            private EHREntityDescriptor _EntityDescriptor;
            public EHREntityDescriptor EntityDescriptor
            {
                get { return _EntityDescriptor; }
                set { _EntityDescriptor = value; }
            }
            private SeriesDescriptor _SeriesDescriptor;
            public SeriesDescriptor SeriesDescriptor
            {
                get { return _SeriesDescriptor; }
                set { _SeriesDescriptor = value; }
            }
        }

        public static void Send(EHREntityDescriptor entity, SeriesDescriptor series)
        {
            // A new Data object is built for each send. All receivers of one send share the same
            // instance, but no two sends share one.
            Messenger.Default.Send<Data>(new Data() { EntityDescriptor = entity, SeriesDescriptor = series }, MessageType.EntityDisplayMessage);
        }

        public static void SendAsync(EHREntityDescriptor entity, SeriesDescriptor series)
        {
            // Here Send runs on a thread-pool thread, so the registered actions also run off the
            // UI thread.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                Send(entity, series);
            });
        }

        public static void Register(object recipient, Action<Data> action)
        {
            Messenger.Default.Register<Data>(recipient, MessageType.EntityDisplayMessage, action);
        }
    }
}
