/*
 * The media grid DocumentView shows when an entity's files are videos. SumatraPdf.Net's document
 * viewer already puts each media file in its own MediaWindow, with the grid members DocumentView
 * calls (add, select, highlight, remove, layout, ControlHost, refresh), so this is that viewer.
 */
namespace MediaViewer.Net
{
    public class MediaViewerWindow : SumatraPdf.Net.DocumentViewer
    {
    }
}
