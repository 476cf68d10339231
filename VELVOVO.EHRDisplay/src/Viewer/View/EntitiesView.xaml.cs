/*
 * Lists the view model's entities, each inside a Grid whose Transparent background makes its whole
 * area hit-testable. Entering and leaving that Grid raises EntityHighlightEvent with the entity
 * and true or false. DocumentView subscribes to the event and highlights or clears that entity's
 * files in its viewer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Controls = System.Windows.Controls;

namespace VELVOVO.EHRDisplay.Viewer.View
{
    /// <summary>
    /// Interaction logic for EntitiesView.xaml
    /// </summary>
    public partial class EntitiesView : UserControl
    {
        private Object CurrentItem = null;
        Dispatcher _Dispatcher = Dispatcher.CurrentDispatcher;
        /// <summary>
        /// Carries the hovered Grid's DataContext, an entity from Entities, and true on enter or
        /// false on leave.
        /// </summary>
        public event Action<Object, bool> EntityHighlightEvent;
        public EntitiesView()
        {
            InitializeComponent();
        }

        private void ShowAbstracts(object item)
        {
            if (!_Dispatcher.CheckAccess())
            {
                _Dispatcher.BeginInvoke(new Action(() => ShowAbstracts(item)));
            }
            else
            {
                Popup.DataContext = (item as FrameworkElement).DataContext;
                Popup.PlacementTarget = item as UIElement;
                Popup.Width = this.Width;
                Popup.Height = this.Height;
                Popup.Placement = PlacementMode.Bottom;
                Popup.IsOpen = true;
            }
        }

        /// <summary>
        /// Both mouse handlers raise nothing when no one has subscribed.
        /// </summary>
        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            if (EntityHighlightEvent != null)
            {
                  EntityHighlightEvent((sender as Controls.Grid).DataContext,true);
            }
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            if (EntityHighlightEvent != null)
            {
                  EntityHighlightEvent((sender as Controls.Grid).DataContext,false);
            }
        }
    }
}
