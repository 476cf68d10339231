/*
 * Hidden window that catches the host's clinical event notifications and raises each one as a
 * CPRSMessage on this form's thread. The message id comes from registering a fixed name, so every
 * process that registers that name gets the same id. The sender's window is taken from the first
 * message of any kind whose WParam is a window of this process. After that, only messages with
 * that WParam and the registered id are read.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

namespace VELVOVO.EHRDisplay.Plugin.CPRS
{
    public partial class MsgListenerForm : Form
	{
		public event Action<CPRSMessage> CPRSMessageReceived;

        private uint VistAMsgId;

        /// <summary>
        /// Vista's Window handle is assigned when we are first notified
        /// </summary>
        private IntPtr _TopLevelParent = IntPtr.Zero;

        public MsgListenerForm()
        {
            InitializeComponent();
            this.VistAMsgId = Win32Api.RegisterWindowMessage("VistA Domain Event - Clinical");
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Get our top level parent
            if (_TopLevelParent == IntPtr.Zero)
            {
                UInt32 pid = 0;
                Win32Api.GetWindowThreadProcessId(m.WParam, out pid);
                if (pid == (UInt32)Process.GetCurrentProcess().Id)
                    _TopLevelParent = m.WParam;     // We found the top-level parent
            }

            // If we have a message pending, process it
            if (_TopLevelParent != IntPtr.Zero && _TopLevelParent == m.WParam && m.Msg == VistAMsgId)
            {
                // NOTE: The following is necessary because DDE notifications are not 
                // synchronous. VistA has an atom, has posted a message to this 
                // listener and is waiting for us to retrieve the contents of the atom
                Int32 bufferSize = 256;
                StringBuilder sb = new StringBuilder(bufferSize);
                // LParam carries a global atom, and its name, cut to at most 256 characters,
                // becomes the message text.
                bufferSize = (Int32)Win32Api.GlobalGetAtomName((UInt16)(Int32)m.LParam, sb, bufferSize);

                if (CPRSMessageReceived != null)
                {
					CPRSMessageReceived(new CPRSMessage(VistAMsgId.ToString(), sb.ToString()));
				}
            }
        }

        private void MsgListenerForm_Load(object sender, EventArgs e)
        {
            // Hiding is posted to run after Load, because Show makes the form visible once Load
            // returns.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                this.Hide();
            }));
        }
    }
}
