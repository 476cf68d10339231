/*
 * Holds the title, content id, selection and activity state shared by the pane view models. Each
 * setter raises a property change only when the value actually differs, so bound docking views
 * update without redundant notifications.
 */
using GalaSoft.MvvmLight;

namespace VELVOVO.EHRDisplay.Viewer.ViewModel
{
    public class PaneViewModel : ViewModelBase
    {
        #region Fields

        private string _title = null;
        private string _contentId = null;
        private bool _isSelected = false;
        private bool _isActive = false;

        #endregion
        #region Properties

        public string Title
        {
            get { return _title; }
            set
            {
                // The equality guard stops a repeated assignment of the same title from raising
                // PropertyChanged again, and the other three setters follow the same rule.
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Derived panes set this themselves; DocumentViewModel, for example, copies its title
        /// "Notes" into it.
        /// </summary>
        public string ContentId
        {
            get { return _contentId; }
            set
            {
                if (_contentId != value)
                {
                    _contentId = value;
                    RaisePropertyChanged("ContentId");
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    RaisePropertyChanged("IsActive");
                }
            }
        }

        #endregion

        #region Constructors

        public PaneViewModel()
        {
        }

        #endregion
    }
}
