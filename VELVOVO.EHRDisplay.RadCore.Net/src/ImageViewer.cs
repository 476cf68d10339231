/*
 * Hosts the radiology ActiveX viewer and drives its display controller. StartLoad turns image sets
 * into one exam with a hanging protocol and loads it, and Close and Display address an exam by the
 * entity's Id. Options exists only after the Load event has read the stored settings into the
 * control. SaveSettings and ReadSettings move the control's raw settings array in and out, and
 * StartLoad, Close and Display log any failure instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.RadCore.Net
{
    public partial class ImageViewer : UserControl
    {
        public Options Options { get; private set;  }

        public ImageViewer()
        {
            InitializeComponent();
            axImageViewer.ExamLoadFailed += OnExamLoadFailed;
        }

        public string[] SaveSettings()
        {
            object wrapper = axImageViewer.Settings;
            // Any other value, including null, yields null rather than an array.
            if (wrapper is string[])
                return wrapper as string[];
            return null;
        }

        public void ReadSettings(string[] settings)
        {
            axImageViewer.Settings = settings;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Params = base.CreateParams;
                Params.ExStyle |= 0x02000000;

                return Params;
            }
        }

        public void StartLoad(List<ImageSet> ImageSetList)
        {
            try
            {
                FileLogger.Write("Starting load...");
                List<RadCoreLib.imageset> internalobjects = new List<RadCoreLib.imageset>();

                foreach (ImageSet imageset in ImageSetList)
                {
                    // Only exam-typed sets with a series descriptor go into the exam: if two of
                    // three sets are exams, a two-element array is passed on.
                    if ((imageset.SeriesDescriptor != null)&&
                        (imageset.SeriesDescriptor.EntityType == EHREntityType.RadiologyReport))
                    {
                          internalobjects.Add(imageset.InternalObject);
                    }
                }

                if (internalobjects.Count > 0)
                {
                    var controller = axImageViewer.DisplayController as RadCoreLib.DisplayController;

                    if (controller != null)
                    {
                        FileLogger.Write("Creating hanging protocol...");

                        // The protocol is built from the whole list, including the sets filtered
                        // out above, so its modality may come from a non-exam set.
                        HangingProtocol hangingProtocol = new HangingProtocol(ImageSetList);

                        int examid = 0;
                        FileLogger.Write("DisplayController::CreateExam");
                        // The controller returns the new exam's id through examid, and that id is
                        // what LoadExam must receive.
                        controller.CreateExam(internalobjects.ToArray(), hangingProtocol.InternalObject, out examid);
                        FileLogger.Write("DisplayController::LoadExam");
                        controller.LoadExam(examid);
                        FileLogger.Write("Called DisplayController::LoadExam");
                    }
                }

            }
            catch (Exception ex)
            {
                FileLogger.Write("Exception - {0}", ex.Message);
            }
        }

        public void Close(EHREntityDescriptor Entity)
        {
            try
            {
                var controller = axImageViewer.DisplayController as RadCoreLib.DisplayController;
                if (controller != null)
                {
                    controller.CloseExam(Entity.Id);
                }
            }
            catch (Exception ex)
            {
                FileLogger.Write("Exception - {0}", ex.Message);
            }
        }

        public void Display(EHREntityDescriptor Entity)
        {
            try
            {
                var controller = axImageViewer.DisplayController as RadCoreLib.DisplayController;
                if (controller != null)
                {
                    controller.AutoDisplay(Entity.Id);
                }
            }
            catch (Exception ex)
            {
                FileLogger.Write("Exception - {0}", ex.Message);
            }
        }

        private void ImageViewer_Load(object sender, EventArgs e)
        {
            FileLogger.Write("Image Viewer loading...");
            // Options is null until this runs. Read replaces the control's options with every
            // stored setting.
            Options = new Options(axImageViewer.Options as RadCoreLib.Options);
            Options.Read();
            FileLogger.Write("Image Viewer loaded.");
        }

        public event Action<LoadProgressEvent> LoadProgressEvent;
    
        public event Action<int> ExamLoadFailedEvent;

        private void OnExamLoadFailed(int examId)
        {
            // The failure is logged before subscribers are told, and the event is raised only when
            // a handler is attached.
            FileLogger.Write(string.Format("Failed to load the exam: {0}", examId));
            if (ExamLoadFailedEvent != null)
            {
                ExamLoadFailedEvent(examId);
            }
        }
    }
}
