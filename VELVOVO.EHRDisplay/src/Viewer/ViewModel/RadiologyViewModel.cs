/*
 * Provides the radiology pane, titled "Radiology" and using the same string as its ContentId, and
 * holds the image viewer assigned to it. Exam load failures reported through ExamFailed are raised
 * as ExamLoadFailedEvent, which MainViewModel turns into a low-memory alert.
 */
#region Using directives
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.RadCore.Net;
using VELVOVO.EHRDisplay.Viewer.Message;
using VELVOVO.Wpf.DragDrop;
using System.Windows;
#endregion

namespace VELVOVO.EHRDisplay.Viewer.ViewModel
{
    internal class RadiologyViewModel : PaneViewModel, IDropTarget
    {
        private ImageViewer _imageViewer;
        public ImageViewer ImageViewer
        {
            get { return _imageViewer; }
            set { _imageViewer = value; }
        }

        public event Action<int> ExamLoadFailedEvent;

        public RadiologyViewModel()
        {
            Title = "Radiology";
            ContentId = Title;
        }

        #region IDropTarget Members

        /// <summary>
        /// Accepts only record tabs dragged onto a radiology pane, with a highlight adorner and a
        /// move effect.
        /// </summary>
        void IDropTarget.DragOver(DropInfo dropInfo)
        {
            if (dropInfo.Data is EntityViewModel && dropInfo.TargetItem is RadiologyViewModel)
            {
                // target accepts drag
                dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
                dropInfo.Effects = DragDropEffects.Move;
            }
        }

        void IDropTarget.Drop(DropInfo dropInfo)
        {
            var viewer = (RadiologyViewModel)dropInfo.TargetItem;
            var vm = (EntityViewModel)dropInfo.Data;
        }

        #endregion
        /// <summary>
        /// With no subscriber, the failure is silently dropped.
        /// </summary>
        public void ExamFailed(int exam)
        {
            if (ExamLoadFailedEvent != null)
            {
                ExamLoadFailedEvent(exam);
            }
        }
    }
}
