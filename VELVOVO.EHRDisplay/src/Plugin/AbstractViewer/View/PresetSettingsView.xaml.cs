/*
 * Routes the preset view model's EditPreset callback, set each time the data context arrives, to a
 * modal edit dialog that reports whether the preset was accepted.
 */
using System.Windows;
using System.Windows.Controls;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
    /// <summary>
    ///     Interaction logic for PresetSettingsView.xaml
    /// </summary>
    public partial class PresetSettingsView : UserControl
    {
        public PresetSettingsView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ComboBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
                ((PresetSettingsViewModel) DataContext).EditPreset = (p, n) => EditPreset(p, n);
        }

        /// <summary>
        /// Owning the dialog by this control's window keeps it in front, and a dialog closed
        /// without acceptance leaves DialogResult null, which counts as false.
        /// </summary>
        private bool EditPreset(PresetSetting presetSetting, bool newPreset)
        {
            var view = new PresetEditView();
            view.DataContext = new PresetEditViewModel(presetSetting);
            view.Owner = Window.GetWindow(this);
            view.ShowDialog();
            return view.DialogResult ?? false;
        }
    }
}
