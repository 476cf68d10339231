/*
 * Stand-in for the records desktop's ActiveForm base class (MSC.VC.ActiveForms.TvcBaseForm): a
 * WinForms user control that the desktop places in one of its tabs.
 */
using System.Windows.Forms;

namespace MSC.VC.ActiveForms
{
	public class TvcBaseForm : UserControl
	{
		/// <summary>Help file the desktop opens for this form.</summary>
		public string HelpFile { get; set; }
	}
}
