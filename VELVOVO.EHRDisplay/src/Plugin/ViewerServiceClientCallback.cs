/*
 * Receives the viewer service's callbacks for a finished exam load and a new bookmark, and ignores
 * both.
 */
using VELVOVO.EHRDisplay.Bridge.Viewer;

namespace VELVOVO.EHRDisplay.Plugin
{
    public class ViewerServiceClientCallback : IViewerServiceCallback
    {
        public void ExamLoadCompleted(long examId)
        {
        }

        public void BookmarkCreated(object obj)
        {
        }
    }
}
