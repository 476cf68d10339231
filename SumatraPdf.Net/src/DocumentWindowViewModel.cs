/*
 * Holds the title and file path of one entry in DocumentViewerViewModel.Documents. Each setter
 * always raises a change notification, even when the new value equals the old one.
 */
namespace SumatraPdf.Net
{
    class DocumentWindowViewModel : BaseViewModel
    {
        public DocumentWindowViewModel() : base()
        {
        }

        private string _Title = "";
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                NotifyPropertyChanged(nameof(Title));
            }
        }

        private string _FilePath = "";
        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                _FilePath = value;
                NotifyPropertyChanged(nameof(FilePath));
            }
        }
    }
}
