/*
 * Wraps a media player that fills the control, so a host can set its source, reach the player
 * directly, and learn which mouse button clicked or double-clicked it. The constructor hooks the
 * player's click events, and each handler passes the button number on to the matching public event
 * only when a subscriber exists.
 */
using System;
using System.Windows.Forms;

using AxWMPLib;

namespace WmpAxLib
{
    public partial class WmpAxControl : UserControl
    {
        public event Action<int> PageDoubleClickedEvent;
        public event Action<int> PageClickedEvent;

        public WmpAxControl()
        {
            InitializeComponent();
            // These hooks must follow InitializeComponent, which creates the player field; before
            // that call it is null.
            axWindowsMediaPlayerControl.DoubleClickEvent += axWindowsMediaPlayerControl_DoubleClickEvent;
            axWindowsMediaPlayerControl.ClickEvent += axWindowsMediaPlayerControl_ClickEvent;
        }

        void axWindowsMediaPlayerControl_ClickEvent(object sender, _WMPOCXEvents_ClickEvent e)
        {
            if(PageClickedEvent!=null)
                PageClickedEvent((int)e.nButton);
        }

        void axWindowsMediaPlayerControl_DoubleClickEvent(object sender, _WMPOCXEvents_DoubleClickEvent e)
        {
            if (PageDoubleClickedEvent != null)
                PageDoubleClickedEvent((int)e.nButton);
        }

        public AxWindowsMediaPlayer MediaPlayer
        {
            get { return this.axWindowsMediaPlayerControl; }
        }

        public void setURL(string videoPath)
        {
            axWindowsMediaPlayerControl.URL = videoPath;
        }

        public AxWindowsMediaPlayer getChild()
        {
            return axWindowsMediaPlayerControl;
        }
    }
}
