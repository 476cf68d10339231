/*
 * Holds one named range in seconds; MediaWindow stores these by combo position and plays from
 * start to end.
 */
namespace SumatraPdf.Net.MediaPlayer
{
    public class MediaBookmark
    {
        private double StartTime = 0;
        private double EndTime = 0;
        public double MediaStartTime { get { return StartTime; } set { StartTime = value; } }
        public double MediaEndTime { get { return EndTime; } set { EndTime = value; } }
        public string BookmarkName { get; set; }
    }
}
