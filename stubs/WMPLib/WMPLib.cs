/*
 * Stand-in for the media player's interop types (WMPLib): the transport controls, the media
 * item and the player object SumatraPdf.Net's MediaWindow creates to read a file's duration.
 * Media is not decoded here (the player is a device/renderer): a media item's duration is 0,
 * meaning unknown.
 */
namespace WMPLib
{
    /// <summary>
    /// Transport controls; currentPosition is in seconds.
    /// </summary>
    public interface IWMPControls
    {
        double currentPosition { get; set; }
        void play();
        void pause();
        void stop();
    }

    /// <summary>
    /// One media item; duration is in seconds.
    /// </summary>
    public interface IWMPMedia
    {
        double duration { get; }
    }

    /// <summary>
    /// The windowless player object; newMedia describes a file without playing it.
    /// </summary>
    public class WindowsMediaPlayer
    {
        public IWMPMedia newMedia(string bstrURL)
        {
            return new Media();
        }
    }

    internal class Media : IWMPMedia
    {
        public double duration
        {
            get { return 0; }
        }
    }
}
