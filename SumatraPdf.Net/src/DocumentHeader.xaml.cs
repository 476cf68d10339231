/*
 * Code-behind for the header view: hides each toolbar's overflow area on load and gives each
 * slider its own slider view model.
 */
using System.Windows;
using System.Windows.Controls;


namespace SumatraPdf.Net
{
	public partial class DocumentHeader : UserControl
	{
		public DocumentHeader()
		{
			this.InitializeComponent();
		}

		private void ToolBar_Loaded(object sender, RoutedEventArgs e)
		{
			ToolBar toolBar = sender as ToolBar;
			// OverflowGrid is the overflow part of the ToolBar template, and collapsing it hides
			// the overflow toggle. If a template lacks that part, nothing changes.
			FrameworkElement overFlowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
			if (overFlowGrid != null)
			{
				overFlowGrid.Visibility = Visibility.Collapsed;
			}
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{

		}

		private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The local DataContext overrides the inherited one, so each slider's Value and Name
			// bind to its own slider view model.
			if (this.DataContext != null && DataContext is DocumentHeaderViewModel)
			{
				BrightnessSlider.DataContext = (DataContext as DocumentHeaderViewModel).BrightnessViewModel;
				ContrastSlider.DataContext = (DataContext as DocumentHeaderViewModel).ContrastViewModel;
			}
		}
	}
}
