/*
 * Loads the general settings page layout and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
	/// <summary>
	/// General Preferences View
	/// </summary>
	public partial class GeneralSettingsView : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public GeneralSettingsView()
		{
			InitializeComponent();
		}
	}
}
