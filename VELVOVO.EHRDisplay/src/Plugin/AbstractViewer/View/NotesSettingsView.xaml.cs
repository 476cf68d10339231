/*
 * Loads the notes settings page layout and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
	/// <summary>
	/// Notes Settings View
	/// </summary>
	public partial class NotesSettingsView : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public NotesSettingsView()
		{
			InitializeComponent();
		}
	}
}
