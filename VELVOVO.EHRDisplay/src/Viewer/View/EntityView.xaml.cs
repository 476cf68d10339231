/*
 * Lists one entity's abstract items with the selection bound to SelectedAbstractItem.
 * Double-clicking an item activates the view for that item's entity type and sends an
 * EntityDisplayMessage with the entity and the selected series. DocumentView answers that message
 * by selecting the series' first file.
 */
using System.Windows.Controls;
using VELVOVO.EHRDisplay.Viewer.ViewModel;
using VELVOVO.EHRDisplay.Viewer.Message;
using System.Windows.Input;

namespace VELVOVO.EHRDisplay.Viewer.View
{
    /// <summary>
    /// Interaction logic for EntityView.xaml
    /// </summary>
    public partial class EntityView : UserControl
    {
        public EntityView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The clicked item is already SelectedAbstractItem, since the ListBox selects on the first
        /// click before the double-click fires.
        /// </summary>
        public void DoubleClickHandler(object sender, MouseEventArgs e)
        {
            var entityViewModel = (EntityViewModel)DataContext;
            if (entityViewModel.SelectedAbstractItem != null)
                MainViewModel.This.ActivateView(entityViewModel.SelectedAbstractItem.SeriesDescriptor.EntityType);
            EntityDisplayMessage.SendAsync(entityViewModel.EntityDescriptor, entityViewModel.SelectedAbstractItem != null? entityViewModel.SelectedAbstractItem.SeriesDescriptor : null);
            
        }
    }
}
