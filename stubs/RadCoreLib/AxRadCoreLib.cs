/*
 * Stand-in for the imaging engine's ActiveX wrappers (AxRadCoreLib.AxImageViewer and
 * AxRadCoreLib.AxDocumentViewer), plain WinForms controls instead of AxHosts. The image viewer
 * hands out its display controller and options, keeps the settings array it is given, shows the
 * exams it holds as text and raises ExamLoadFailed when asked to load an exam it does not hold.
 * The document viewer keeps the documents loaded into it (by file path, with their titles), the
 * selected one and the layout, and shows them as text. Nothing is rendered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AxRadCoreLib
{
    public class AxImageViewer : Control, ISupportInitialize
    {
        private readonly RadCoreLib.DisplayController _DisplayController;
        private readonly RadCoreLib.Options _Options = new RadCoreLib.Options();

        public AxImageViewer()
        {
            _DisplayController = new RadCoreLib.DisplayController(OnExamLoadFailed, Invalidate);
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        /// <summary>
        /// Raised with the exam id when an exam cannot be loaded.
        /// </summary>
        public event Action<int> ExamLoadFailed;

        /// <summary>
        /// Persisted control state from the form's resources; may be null.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public object DisplayController
        {
            get { return _DisplayController; }
        }

        public object Options
        {
            get { return _Options; }
        }

        /// <summary>
        /// The engine's settings as last given (the viewer passes the common and the workstation
        /// settings text); null until set.
        /// </summary>
        public object Settings { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void OnExamLoadFailed(int examId)
        {
            if (ExamLoadFailed != null)
                ExamLoadFailed(examId);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            StringBuilder text = new StringBuilder();
            foreach (RadCoreLib.Exam exam in _DisplayController.Exams)
            {
                RadCoreLib.hangingProtocol hp = exam.HangingProtocol;
                text.AppendFormat("Exam {0}: {1} image sets, {2} images, {3}{4}{5}\n", exam.Id, exam.ImageSets.Length,
                    exam.ImageSets.Sum(x => x.Images.Count), hp == null ? "no layout" : hp.ImageBoxRows + "x" + hp.ImageBoxColumns,
                    exam.IsLoaded ? ", loaded" : "", exam.Id == _DisplayController.DisplayedExamId ? ", displayed" : "");
            }
            using (var brush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(text.ToString(), Font, brush, ClientRectangle);
        }
    }

    public class AxDocumentViewer : Control, ISupportInitialize
    {
        private readonly List<KeyValuePair<string, string>> _Documents = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Persisted control state from the form's resources; may be null.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// Loaded documents in load order: file path and title.
        /// </summary>
        public IList<KeyValuePair<string, string>> Documents
        {
            get { return _Documents.AsReadOnly(); }
        }

        /// <summary>
        /// File path of the selected document; null when none is.
        /// </summary>
        public string SelectedDocument { get; private set; }

        public int Rows { get; private set; } = 1;

        public int Columns { get; private set; } = 1;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Hosts a blank child control named by the class id (no component is created here) and
        /// hands it back.
        /// </summary>
        public void CreateControl(string classId, ref object control)
        {
            Control child = new Control { Name = classId };
            Controls.Add(child);
            control = child;
        }

        /// <summary>
        /// Loading a path already loaded replaces its title.
        /// </summary>
        public void LoadDocument(string filePath, string title)
        {
            int index = IndexOf(filePath);
            if (index >= 0)
                _Documents[index] = new KeyValuePair<string, string>(filePath, title);
            else
                _Documents.Add(new KeyValuePair<string, string>(filePath, title));
            Invalidate();
        }

        public void UnloadDocument(string filePath)
        {
            int index = IndexOf(filePath);
            if (index >= 0)
                _Documents.RemoveAt(index);
            if (SelectedDocument == filePath)
                SelectedDocument = null;
            Invalidate();
        }

        /// <summary>
        /// Only a loaded document can be selected.
        /// </summary>
        public void SelectDocument(string filePath)
        {
            if (IndexOf(filePath) >= 0)
                SelectedDocument = filePath;
            Invalidate();
        }

        public void SetLayout(int rows, int columns)
        {
            Rows = rows;
            Columns = columns;
            Invalidate();
        }

        private int IndexOf(string filePath)
        {
            return _Documents.FindIndex(x => x.Key == filePath);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            StringBuilder text = new StringBuilder();
            text.AppendFormat("Layout {0}x{1}\n", Rows, Columns);
            foreach (KeyValuePair<string, string> document in _Documents)
                text.AppendFormat("{0}{1}\n", document.Key == SelectedDocument ? "> " : "  ", document.Value);
            using (var brush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(text.ToString(), Font, brush, ClientRectangle);
        }
    }
}
