/*
 * WinForms control that hosts the PDF ActiveX wrapper (AxdocumentWindow) filling its area, for
 * DocumentWindow to place in a WindowsFormsHost. It passes FilePath and Title to the control on
 * LoadDocument, forwards the paging, zoom, rotate, reset and brightness/contrast calls, and
 * re-raises the control's page events with plain arguments. Brightness and Contrast hold the raw
 * slider values last applied to this document (DocumentViewer restores the sliders from them).
 * A CDA document (an .xml file) is not given to the control: GetHtml renders it as HTML for a
 * browser.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using AxSumatraPdfOcxLib;

namespace SumatraPdf.Net
{
    public class SumatraPdfHost : UserControl
    {
        private AxdocumentWindow axDocumentWindow;

        public SumatraPdfHost()
        {
            axDocumentWindow = new AxdocumentWindow();
            ((System.ComponentModel.ISupportInitialize)(axDocumentWindow)).BeginInit();
            SuspendLayout();
            axDocumentWindow.Dock = DockStyle.Fill;
            axDocumentWindow.Name = "axDocumentWindow";
            axDocumentWindow.PageChanged += (sender, e) => { if (PageChangedEvent != null) PageChangedEvent(e.pageNumber, e.pageCount); };
            axDocumentWindow.PageDoubleClicked += (sender, e) => { if (PageDoubleClickedEvent != null) PageDoubleClickedEvent(e.button); };
            axDocumentWindow.PageClicked += (sender, e) => { if (PageClickedEvent != null) PageClickedEvent(e.button); };
            Controls.Add(axDocumentWindow);
            Name = "SumatraPdfHost";
            ((System.ComponentModel.ISupportInitialize)(axDocumentWindow)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Current page number and page count.
        /// </summary>
        public event Action<int, int> PageChangedEvent;
        /// <summary>
        /// The button code of the click.
        /// </summary>
        public event Action<int> PageDoubleClickedEvent;
        public event Action<int> PageClickedEvent;

        public string FilePath { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Raw slider values; they start at the sliders' defaults (brightness 0, contrast 20).
        /// </summary>
        public double Brightness { get; set; } = 0;

        public double Contrast { get; set; } = 20;

        public void LoadDocument()
        {
            axDocumentWindow.LoadDocument(FilePath, Title);
        }

        public void UnloadDocument()
        {
            axDocumentWindow.UnloadDocument();
        }

        public void GotoPage(int page)
        {
            axDocumentWindow.GotoPage(page);
        }

        public void Zoom(double zoom)
        {
            axDocumentWindow.Zoom(zoom);
        }

        public void Rotate(int rotation)
        {
            axDocumentWindow.Rotate(rotation);
        }

        public void Reset()
        {
            axDocumentWindow.Reset();
        }

        public void SetBrightnessContrast(double brightness, double contrast)
        {
            axDocumentWindow.SetBrightnessContrast(brightness, contrast);
        }

        /// <summary>
        /// True for a CDA document, which is an XML file (the extension decides, without regard to
        /// case).
        /// </summary>
        public bool IsCDA()
        {
            return !String.IsNullOrEmpty(FilePath) && FilePath.ToLower().EndsWith(".xml");
        }

        /// <summary>
        /// Renders the CDA file as plain HTML: the document title as a heading, then each section's
        /// title and text. Elements are matched by local name, so any namespace is accepted. A file
        /// without sections shows all its text.
        /// </summary>
        public string GetHtml()
        {
            var document = XDocument.Load(FilePath);
            var html = new StringBuilder("<html><body>");
            var title = document.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "title");
            html.AppendFormat("<h1>{0}</h1>", WebUtility.HtmlEncode(title != null ? title.Value : Title));
            var sections = document.Descendants().Where(e => e.Name.LocalName == "section").ToList();
            foreach (var section in sections)
            {
                var sectionTitle = section.Elements().FirstOrDefault(e => e.Name.LocalName == "title");
                var text = section.Elements().FirstOrDefault(e => e.Name.LocalName == "text");
                if (sectionTitle != null)
                    html.AppendFormat("<h2>{0}</h2>", WebUtility.HtmlEncode(sectionTitle.Value));
                if (text != null)
                    html.AppendFormat("<p>{0}</p>", WebUtility.HtmlEncode(text.Value));
            }
            if (sections.Count == 0)
                html.AppendFormat("<pre>{0}</pre>", WebUtility.HtmlEncode(document.Root.Value));
            html.Append("</body></html>");
            return html.ToString();
        }
    }
}
