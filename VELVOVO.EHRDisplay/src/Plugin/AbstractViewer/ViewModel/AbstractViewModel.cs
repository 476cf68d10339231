/*
 * Holds the observable list of AbstractItem objects that a view binds to, with Add and Clear
 * changing that list in place.
 */
using System.Collections.ObjectModel;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
    public class AbstractViewModel : BaseViewModel
    {
        #region PUblic Properties

        private ObservableCollection<AbstractItem> _AbstractItemCollection;
        public ObservableCollection<AbstractItem> AbstractItemCollection
        {
            get
            {
                return _AbstractItemCollection;
            }

            set
            {
                // Notifies only when a different collection instance is assigned; Add and Clear
                // change the existing collection, which raises its own change events instead.
                if (_AbstractItemCollection != value)
                {
                    _AbstractItemCollection = value;
                    NotifyPropertyChanged("AbstractItemCollection");
                }
            }
        }

        #endregion 

        #region Constructor

        public AbstractViewModel()
        {
            // Starting with an empty collection means Add and Clear never meet null; no listener
            // is attached yet, so this assignment raises no notification.
            AbstractItemCollection = new ObservableCollection<AbstractItem>();
        }

        public void Clear()
        {
            AbstractItemCollection.Clear();            
        }

        public void Add(AbstractItem item)
        {
            AbstractItemCollection.Add(item);
        }
        #endregion
    }
}
