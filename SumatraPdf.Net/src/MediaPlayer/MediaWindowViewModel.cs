/*
 * Holds the bindable state for MediaWindow's header text and bookmark bar. Each setter stores its
 * value and passes the property's name to NotifyPropertyChanged. There is no equality check, so
 * assigning the same value notifies again.
 */
namespace SumatraPdf.Net.MediaPlayer
{
     class MediaWindowViewModel : BaseViewModel
    {
        string _Title = "";
        string _FilePath = "";
        bool _IsBookmarkEnabled = false;

        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                _FilePath = value;
                NotifyPropertyChanged("FilePath");
            }
        }

        public bool IsBookmarkEnabled
        {
            get { return _IsBookmarkEnabled; }
            set
            { 
              _IsBookmarkEnabled = value;
              NotifyPropertyChanged("IsBookmarkEnabled");
            }
        }
    }
    }
