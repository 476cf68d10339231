/*
 * Receives host messages on a hidden form that runs its own message loop, and hands them to
 * subscribers on one background task. The form's handler only queues each message, so the window
 * thread is not held up while subscribers run. The task raises StatusEvent and CPRSMessageReceived
 * for each message in arrival order. ShutDown closes the form, ends the queue and waits until the
 * messages already queued are handled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Concurrent;

namespace VELVOVO.EHRDisplay.Plugin.CPRS
{
	public delegate void CPRSMessageHandler(CPRSMessage message);

	public class MsgListener
    {
		public event CPRSMessageHandler CPRSMessageReceived;
		public event Action<string> StatusEvent;

		private MsgListenerForm MsgListenerForm;
        private Thread ListenerThread;
        private Task _ProcessQueueTask;
        private BlockingCollection<CPRSMessage> _MessageQueue = new BlockingCollection<CPRSMessage>();

        public MsgListener()
        {
            this.MsgListenerForm = new MsgListenerForm();
            this.MsgListenerForm.CPRSMessageReceived += MsgListenerForm_CPRSMessageReceived;
            // This is a foreground thread, so the process stays alive until the form's message
            // loop ends.
            this.ListenerThread = new Thread(() =>
            {
                Application.Run(this.MsgListenerForm);
            });
            this.ListenerThread.Start();

            this._ProcessQueueTask = Task.Factory.StartNew(() =>
            {
                foreach (var message in _MessageQueue.GetConsumingEnumerable())
                {
                    // An exception from a subscriber is swallowed so the loop moves on to the next
                    // message.
                    try
                    {
                        if (StatusEvent != null)
                        {
                            StatusEvent(string.Format("MsgListenerForm - Processing CPRS Message {0}.", message.UID));
                        }
                        if (CPRSMessageReceived != null)
                        {
                            CPRSMessageReceived(message);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        void MsgListenerForm_CPRSMessageReceived(CPRSMessage message)
        {
            _MessageQueue.Add(message);
        }

        public void ShutDown()
        {
            if (this.MsgListenerForm != null)
            {
                this.MsgListenerForm.Close();
            }

            if (_ProcessQueueTask != null)
            {
                // Marks the queue finished; the consumer drains what is left, its loop then ends
                // and Wait returns.
                _MessageQueue.CompleteAdding();
                _ProcessQueueTask.Wait();
                _ProcessQueueTask = null;
            }
        }
    }
}
