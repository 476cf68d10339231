/*
 * Holds the state behind a document toolbar: a list of document entries, paging and scrolling
 * flags, a page caption and two sliders. Every toolbar command is a MessageCommand carrying a
 * DocumentCommand value, and all of them go to one handler. That handler raises scroll or layout
 * events for those commands and then forwards every command through DocumentCommandEvent. Paging
 * and scrolling commands can run only while their Can* flag is true, so the owner must keep those
 * flags current. Any change on either slider is reported as one BrightnessContrastChangedEvent
 * carrying both values.
 */
using System;
using System.Collections.ObjectModel;

namespace SumatraPdf.Net
{
    class DocumentViewerViewModel : BaseViewModel
    {
        public DocumentViewerViewModel() : base()
        {
            // Starts empty and grows only through AddDocument.
            Documents = new ObservableCollection<DocumentWindowViewModel>();

            // The third argument reads the current CanPageLeft or CanPageRight value each time the
            // command asks whether it may run, so setting those flags is what enables or disables
            // paging.
            PageLeftCommand = new MessageCommand(DocumentCommand.PageLeft, DocumentCommandEventHandler, (x) => CanPageLeft);
            PageRightCommand = new MessageCommand(DocumentCommand.PageRight, DocumentCommandEventHandler, (x) => CanPageRight);
            FitWidthPageCommand = new MessageCommand(DocumentCommand.FitWidthToPage, DocumentCommandEventHandler);
            FitPageCommand = new MessageCommand(DocumentCommand.FitToPage, DocumentCommandEventHandler);
            ZoomInCommand = new MessageCommand(DocumentCommand.ZoomIn, DocumentCommandEventHandler);
            ZoomOutCommand = new MessageCommand(DocumentCommand.ZoomOut, DocumentCommandEventHandler);
            RotateLeftCommand = new MessageCommand(DocumentCommand.RotateLeft, DocumentCommandEventHandler);
            RotateRightCommand = new MessageCommand(DocumentCommand.RotateRight, DocumentCommandEventHandler);
            ResetPageCommand = new MessageCommand(DocumentCommand.ResetPage, DocumentCommandEventHandler);

            // Left scrolling is gated by CanScrollBackward and right scrolling by
            // CanScrollForward.
            ScrollLeftCommand = new MessageCommand(DocumentCommand.ScrollLeft, DocumentCommandEventHandler, (x) => CanScrollBackward);
            ScrollRightCommand = new MessageCommand(DocumentCommand.ScrollRight, DocumentCommandEventHandler, (x) => CanScrollForward);
            ChangeLayoutCommand = new MessageCommand(DocumentCommand.ChangeLayout, DocumentCommandEventHandler);

            // Contrast starts at 20 and brightness at 0. ResetBrightnessContrast writes the same
            // two values, so change both places together.
            ContrastViewModel = new SliderViewModel() { Name = "C", Value = 20 };
            ContrastViewModel.PropertyChanged += SliderViewModel_PropertyChanged;

            BrightnessViewModel = new SliderViewModel() { Name = "B", Value = 0 };
            BrightnessViewModel.PropertyChanged += SliderViewModel_PropertyChanged;
        }

        public ObservableCollection<DocumentWindowViewModel> Documents { get; private set; }

        public event Action<bool> ScrollEvent;
        public event Action LayoutSelectEvent;        
        public event Action<DocumentCommand> DocumentCommandEvent;

        /// <summary>
        /// Shared target of every command built in the constructor, so one handler serves all
        /// toolbar buttons.
        /// </summary>
        private void DocumentCommandEventHandler(DocumentCommand documentCommand)
        {
            switch (documentCommand)
            {
                // ScrollEvent carries false for left and true for right.
                case DocumentCommand.ScrollLeft:
                    if (ScrollEvent != null)
                        ScrollEvent(false);
                    break;
                case DocumentCommand.ScrollRight:
                    if (ScrollEvent != null)
                        ScrollEvent(true);
                    break;
                case DocumentCommand.ChangeLayout:
                    if (LayoutSelectEvent != null)
                        LayoutSelectEvent();
                    break;
            }

            // Runs for every command, including scroll and layout after their own events have
            // fired, so listeners here see the full command stream.
            if (DocumentCommandEvent != null)
            {
                DocumentCommandEvent(documentCommand);
            }
        }

        /// <summary>
        /// Like the other flags, it notifies only on a real change. The Can* flags pass an extra
        /// true argument to NotifyPropertyChanged, which the other properties do not.
        /// </summary>
        private bool _CanScrollForward = false;
        public bool CanScrollForward
        {
            get { return _CanScrollForward; }
            set
            {
                if (_CanScrollForward != value)
                {
                    _CanScrollForward = value;
                    NotifyPropertyChanged(nameof(CanScrollForward), true);
                }
            }
        }

        private bool _CanScrollBackward = false;
        public bool CanScrollBackward
        {
            get { return _CanScrollBackward; }
            set
            {
                if (_CanScrollBackward != value)
                {
                    _CanScrollBackward = value;
                    NotifyPropertyChanged(nameof(CanScrollBackward), true);
                }
            }
        }

        /// <summary>
        /// Caption text set by the owner, such as "3 / 5".
        /// </summary>
        private string _PageInfo = "";
        public string PageInfo
        {
            get { return _PageInfo; }
            set
            {
                if (_PageInfo != value)
                {
                    _PageInfo = value;
                    NotifyPropertyChanged(nameof(PageInfo));
                }
            }
        }

        private bool _IsPageable = false;
        public bool IsPageable
        {
            get { return _IsPageable; }
            set
            {
                if (_IsPageable != value)
                {
                    _IsPageable = value;
                    NotifyPropertyChanged(nameof(IsPageable));
                }
            }
        }

        private bool _CanPageLeft = false;
        public bool CanPageLeft
        {
            get { return _CanPageLeft; }
            set
            {
                if (_CanPageLeft != value)
                {
                    _CanPageLeft = value;
                    NotifyPropertyChanged(nameof(CanPageLeft), true);
                }
            }
        }

        private bool _CanPageRight = false;
        public bool CanPageRight
        {
            get { return _CanPageRight; }
            set
            {
                if (_CanPageRight != value)
                {
                    _CanPageRight = value;
                    NotifyPropertyChanged(nameof(CanPageRight), true);
                }
            }
        }

        /// <summary>
        /// Stored and announced only; nothing in this class reads IsImage or IsNotVideo.
        /// </summary>
        private bool _IsImage = false;
        public bool IsImage
        {
            get { return _IsImage; }
            set
            {
                if (_IsImage != value)
                {
                    _IsImage = value;
                    NotifyPropertyChanged(nameof(IsImage));
                }
            }
        }

        private bool _IsNotVideo = false;
        public bool IsNotVideo
        {
            get { return _IsNotVideo; }
            set
            {
                if (_IsNotVideo != value)
                {
                    _IsNotVideo = value;
                    NotifyPropertyChanged(nameof(IsNotVideo));
                }
            }
        }

        public MessageCommand ScrollLeftCommand { get; private set; }
        public MessageCommand ScrollRightCommand { get; private set; }
        public MessageCommand ChangeLayoutCommand { get; private set; }

        public MessageCommand PageLeftCommand { get; private set; }
        public MessageCommand PageRightCommand { get; private set; }
        public MessageCommand FitWidthPageCommand { get; private set; }
        public MessageCommand FitPageCommand { get; private set; }
        public MessageCommand ZoomInCommand { get; private set; }
        public MessageCommand ZoomOutCommand { get; private set; }
        public MessageCommand RotateLeftCommand { get; private set; }
        public MessageCommand RotateRightCommand { get; private set; }
        public MessageCommand ResetPageCommand { get; private set; }

        /// <summary>
        /// The constructor subscribes only to the sliders it creates, so a slider assigned here
        /// later is not connected to the change handler.
        /// </summary>
        public SliderViewModel ContrastViewModel { get; set; }
        public SliderViewModel BrightnessViewModel { get; set; }

        public event Action<double, double> BrightnessContrastChangedEvent;

        /// <summary>
        /// Fires for any property change on either slider, including Name, and always sends both
        /// current values with brightness first. Example: contrast moves to 35 while brightness is
        /// 0, so listeners receive (0, 35).
        /// </summary>
        void SliderViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BrightnessContrastChangedEvent != null)
            {
                BrightnessContrastChangedEvent(BrightnessViewModel.Value, ContrastViewModel.Value);
            }
        }

        /// <summary>
        /// Wraps the title and path in a new entry. It also raises a property change for Documents
        /// itself, in addition to the collection's own change notice.
        /// </summary>
        public void AddDocument(string title, string filePath)
        {
            DocumentWindowViewModel dwvm = new DocumentWindowViewModel() { Title = title, FilePath= filePath };
            Documents.Add(dwvm);
            NotifyPropertyChanged(nameof(Documents));
        }

        public void ResetBrightnessContrast()
        {
            ContrastViewModel.Value = 20;
            BrightnessViewModel.Value = 0;
        }

        /// <summary>
        /// Writes only values that differ, so a slider already at the requested value is not
        /// assigned again.
        /// </summary>
        public void RaiseBrightnessContrast(double brightness, double contrast)
        {
            if (BrightnessViewModel.Value != brightness)
                BrightnessViewModel.Value = brightness;

            if (ContrastViewModel.Value != contrast)
                ContrastViewModel.Value = contrast;
        }
    }
}
