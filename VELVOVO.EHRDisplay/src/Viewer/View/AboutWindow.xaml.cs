/*
 * Shows the about box with an AboutBoxViewModel as its data context; the OK button closes it.
 */
#region Using directives
using System.Windows;
using VELVOVO.EHRDisplay.Viewer.ViewModel;
#endregion

namespace VELVOVO.EHRDisplay.Viewer.View
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        #region Constructors
        public AboutWindow()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so the XAML bindings resolve against this view
            // model.
            DataContext = new AboutBoxViewModel();
        }
        #endregion Constructors

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
