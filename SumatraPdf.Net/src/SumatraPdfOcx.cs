/*
 * Names of the special arguments the PDF control takes in GotoPage, Zoom and Rotate instead of a
 * page number, zoom factor or angle, as DocumentViewer and DocumentWindow pass them.
 */
namespace SumatraPdf.Net
{
    public static class SumatraPdfOcx
    {
        public enum ESumatraCommands
        {
            sctrlZoomIn = -500,
            sctrlZoomOut = -499,
            sctrlFitPage = -498,
            sctrlFitWidth = -497,
            sctrlGotoPageMin = -400,
            sctrlGotoPageMax = -399,
            sctrlRotateBackward = -300,
            sctrlRotateForward = -299
        }
    }
}
