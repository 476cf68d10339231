/*
 * Loads the display-set settings page layout and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
	/// <summary>
	/// Display Set Settings View
	/// </summary>
	public partial class DisplaySetSettingsView : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DisplaySetSettingsView()
		{
			InitializeComponent();
		}
	}
}
