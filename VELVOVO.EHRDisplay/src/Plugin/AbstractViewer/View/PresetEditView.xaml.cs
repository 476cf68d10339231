/*
 * Lets the preset edit view model close this dialog: each time a view model arrives, its
 * CloseDialog callback is set so that true accepts the dialog before closing and false only closes
 * it.
 */
using System.Windows;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
    /// <summary>
    ///     Interaction logic for PresetEditView.xaml
    /// </summary>
    public partial class PresetEditView : Window
    {
        public PresetEditView()
        {
            InitializeComponent();
        }

        private void DockPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
                ((PresetEditViewModel) DataContext).CloseDialog = s =>
                {
                    if (s) DialogResult = true;
                    Close();
                };
        }
    }
}
