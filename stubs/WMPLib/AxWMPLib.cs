/*
 * Stand-in for the media player's ActiveX wrapper (AxWMPLib.AxWindowsMediaPlayer), a plain
 * WinForms control instead of an AxHost: it records the URL it is given, keeps the play state
 * and position that the transport controls set (the position advances while playing), shows
 * both as text, and raises PlayStateChange (on each change of state), ClickEvent and
 * DoubleClickEvent as the player does.
 * Play states: 1 stopped, 2 paused, 3 playing. Button codes: 1 left, 2 right, 4 middle.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Controls _Controls;
        private string _URL = "";

        public AxWindowsMediaPlayer()
        {
            _Controls = new Controls(this);
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event _WMPOCXEvents_ClickEventHandler ClickEvent;
        public event _WMPOCXEvents_DoubleClickEventHandler DoubleClickEvent;

        /// <summary>
        /// Persisted control state from the form's resources; may be null.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// Setting a URL opens that media stopped at position 0.
        /// </summary>
        public string URL
        {
            get { return _URL; }
            set
            {
                _URL = value ?? "";
                _Controls.Open();
                Invalidate();
            }
        }

        public WMPLib.IWMPControls Ctlcontrols
        {
            get { return _Controls; }
        }

        public WMPLib.IWMPMedia currentMedia
        {
            get { return new WMPLib.WindowsMediaPlayer().newMedia(_URL); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Raised on the control's thread, as the player's events are, whichever thread changed the
        /// state.
        /// </summary>
        internal void OnPlayStateChange(int newState)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(OnPlayStateChange), newState);
                return;
            }
            Invalidate();
            if (PlayStateChange != null)
                PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent(newState));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ClickEvent != null)
                ClickEvent(this, new _WMPOCXEvents_ClickEvent(ButtonCode(e.Button)));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (DoubleClickEvent != null)
                DoubleClickEvent(this, new _WMPOCXEvents_DoubleClickEvent(ButtonCode(e.Button)));
        }

        private static short ButtonCode(MouseButtons button)
        {
            switch (button)
            {
                case MouseButtons.Left: return 1;
                case MouseButtons.Right: return 2;
                case MouseButtons.Middle: return 4;
                default: return 0;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string state = _Controls.State == 3 ? "Playing" : _Controls.State == 2 ? "Paused" : "Stopped";
            string text = string.Format("{0}\n{1} {2}", Path.GetFileName(_URL), state, TimeSpan.FromSeconds((int)_Controls.currentPosition));
            using (var brush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(text, Font, brush, ClientRectangle);
        }

        /// <summary>
        /// Transport controls: the position is the one last set plus the time played since.
        /// </summary>
        private class Controls : WMPLib.IWMPControls
        {
            private readonly AxWindowsMediaPlayer _Player;
            private readonly Stopwatch _Played = new Stopwatch();
            private double _Position = 0;

            public Controls(AxWindowsMediaPlayer player)
            {
                _Player = player;
            }

            public int State { get; private set; } = 1;

            public double currentPosition
            {
                get { return _Position + _Played.Elapsed.TotalSeconds; }
                set
                {
                    _Position = Math.Max(0, value);
                    if (_Played.IsRunning) _Played.Restart(); else _Played.Reset();
                    _Player.Invalidate();
                }
            }

            internal void Open()
            {
                _Played.Reset();
                _Position = 0;
                State = 1;
            }

            public void play()
            {
                _Played.Start();
                SetState(3);
            }

            public void pause()
            {
                _Position = currentPosition;
                _Played.Reset();
                SetState(2);
            }

            public void stop()
            {
                _Played.Reset();
                _Position = 0;
                SetState(1);
            }

            /// <summary>
            /// Only a change of state is reported: play while playing raises nothing.
            /// </summary>
            private void SetState(int state)
            {
                if (State == state) return;
                State = state;
                _Player.OnPlayStateChange(state);
            }
        }
    }

    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;
        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public class _WMPOCXEvents_ClickEvent
    {
        public short nButton;
        public _WMPOCXEvents_ClickEvent(short nButton)
        {
            this.nButton = nButton;
        }
    }

    public class _WMPOCXEvents_DoubleClickEvent
    {
        public short nButton;
        public _WMPOCXEvents_DoubleClickEvent(short nButton)
        {
            this.nButton = nButton;
        }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public delegate void _WMPOCXEvents_ClickEventHandler(object sender, _WMPOCXEvents_ClickEvent e);

    public delegate void _WMPOCXEvents_DoubleClickEventHandler(object sender, _WMPOCXEvents_DoubleClickEvent e);
}
