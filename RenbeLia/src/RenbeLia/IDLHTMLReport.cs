/*
 * The implant report window: applies the report stylesheet (a file beside the assembly) to the
 * serialized implant list with the report type and whether only the selected entry is wanted,
 * and shows the HTML in a browser window until the user closes it.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace RenbeLia
{
    public class IDLHTMLReport : Form
    {
        /// <summary>
        /// The HTML shown.
        /// </summary>
        public string Html { get; }

        public IDLHTMLReport(string xml, string xslFile, Constants.ReportType reportType, bool selectedOnly)
        {
            XslCompiledTransform xsl = new XslCompiledTransform();
            xsl.Load(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(IDLHTMLReport).Assembly.CodeBase).LocalPath), xslFile));
            XsltArgumentList args = new XsltArgumentList();
            args.AddParam("reportType", "", reportType.ToString());
            args.AddParam("selectedOnly", "", selectedOnly ? "true" : "false");
            using (StringWriter html = new StringWriter())
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                xsl.Transform(reader, args, html);
                Html = html.ToString();
            }
            Text = "Implantable Devices - " + reportType + " Report";
            Size = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new WebBrowser { Dock = DockStyle.Fill, DocumentText = Html });
            ShowDialog();
        }
    }
}
