/*
 * Test of the media control as MediaWindow hosts it: built from its designer code and
 * resources, given a URL, forwarding the player's click and double-click button codes. The WPF
 * parts of SumatraPdf.Net (view models included, which need PresentationCore) cannot run here.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WmpAxLib;
using Xunit;

namespace SumatraPdf.Tests
{
    public class SumatraPdfTests
    {
        [Fact]
        public void MediaControlForwardsClicksWithButtonCode()
        {
            var control = new WmpAxControl();
            var clicks = new List<int>();
            control.PageClickedEvent += clicks.Add;
            control.PageDoubleClickedEvent += b => clicks.Add(b + 10);
            control.setURL("/data/clip.mp4");

            var player = control.getChild();
            Raise(player, "OnMouseClick", MouseButtons.Right);
            Raise(player, "OnMouseDoubleClick", MouseButtons.Left);

            Assert.Equal("/data/clip.mp4", control.MediaPlayer.URL);
            Assert.Equal(new[] { 2, 11 }, clicks);
        }

        private static void Raise(Control control, string method, MouseButtons button)
        {
            typeof(Control).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(button, 1, 0, 0, 0) });
        }
    }
}
