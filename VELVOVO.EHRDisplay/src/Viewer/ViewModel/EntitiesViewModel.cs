/*
 * Holds a bindable list of entity view models for a pane. Replacing the whole collection raises a
 * change notification, while additions and removals are reported by the ObservableCollection
 * itself.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Viewer.ViewModel
{
    class EntitiesViewModel : PaneViewModel
    {
        #region Fields

        private ObservableCollection<EntityViewModel> _Entities = null;

        #endregion
        #region Properties

        public ObservableCollection<EntityViewModel> Entities
        {
            get { return _Entities; }
            set
            {
                _Entities = value;
                RaisePropertyChanged("Entities");
            }
        }

        #endregion

        #region Constructors

        public EntitiesViewModel()
        {
            Entities = new ObservableCollection<EntityViewModel>();
        }

        #endregion
    }
}
