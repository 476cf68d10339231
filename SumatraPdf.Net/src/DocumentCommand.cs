/*
 * The toolbar commands a MessageCommand carries: page, fit, zoom, rotate and reset act on the
 * highlighted document; scroll and layout act on the document grid.
 */
namespace SumatraPdf.Net
{
    public enum DocumentCommand
    {
        PageLeft,
        PageRight,
        FitWidthToPage,
        FitToPage,
        ZoomIn,
        ZoomOut,
        RotateLeft,
        RotateRight,
        ResetPage,
        ScrollLeft,
        ScrollRight,
        ChangeLayout
    }
}
