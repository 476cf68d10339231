/*
 * Hosts a document-viewing ActiveX control that fills the whole user control and passes load,
 * unload, select and layout calls straight through to it. Documents are keyed by file path, so the
 * path given to AddDocument is the one later calls must reuse. Close unloads every image file path
 * of an entity in the order of its image collection; a failed unload is logged and the rest still
 * unload.
 */
using System;
using System.Windows.Forms;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.RadCore.Net
{
    public partial class DocumentViewer : UserControl
    {
        public DocumentViewer()
        {
            InitializeComponent();
        }                

        public void CreateControl(string classId, ref object control)
        {
            axDocumentViewer.CreateControl(classId, ref control);
        }

        public void AddDocument(string filePath, string title)
        {
            axDocumentViewer.LoadDocument(filePath, title);
        }

        public void RemoveDocument(string filePath)
        {
            axDocumentViewer.UnloadDocument(filePath);
        }

        public void SelectDocument(string filePath)
        {
            axDocumentViewer.SelectDocument(filePath);
        }

        public void SetLayout(int rows, int columns)
        {
            axDocumentViewer.SetLayout(rows, columns);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Params = base.CreateParams;
                // ORs one extended window style bit into the base creation parameters, keeping the
                // styles the base class already set.
                Params.ExStyle |= 0x02000000;

                return Params;
            }
        }

        public void Close(EHREntityDescriptor Entity)
        {
            try
            {
                foreach (ImageDescriptor imagedesc in Entity.ImageCollection)
                {
                    try
                    {
                        axDocumentViewer.UnloadDocument(imagedesc.ImageFilePath);
                    }
                    catch (Exception ex) { FileLogger.Write("Exception - {0}", ex.Message); }
                }
            }
            catch (Exception ex) { FileLogger.Write("Exception - {0}", ex.Message); }
        }
    }
}
