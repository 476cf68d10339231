/*
 * Settings dialog built around a given view model; the CloseDialog callback is installed before
 * the view model becomes the data context, so true accepts and closes while false only closes.
 */
using System.Windows;
using System.Windows.Controls;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
    /// <summary>
    ///     Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : Window
    {
        public SettingsView(SettingsViewModel viewModel)
        {
            InitializeComponent();
            viewModel.CloseDialog = s =>
            {
                if (s) DialogResult = true;
                Close();
            };
            DataContext = viewModel;
        }
    }
}
