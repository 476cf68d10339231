/*
 * Shows one document inside a WPF control. On first load it creates a SumatraPdfHost and places
 * either that host or, for CDA content, a WinForms WebBrowser filled from GetHtml into a
 * WindowsFormsHost. Header commands from DocumentHeaderViewModel become calls on the host. Page
 * changes from the host update the header's page caption and paging flags, and are re-raised
 * together with clicks and double-clicks, each carrying FilePath. FilePath and Title must be set
 * before Loaded, because they are copied into the host only then. Unload releases the browser and
 * the host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using UserControl = System.Windows.Controls.UserControl;
using WebBrowser = System.Windows.Forms.WebBrowser;

namespace SumatraPdf.Net
{
    public partial class DocumentWindow : UserControl
    {
        public DocumentWindow() : base()
        {
            InitializeComponent();
            // Header commands act on _SumatraPdfHost, which exists only between Loaded and Unload;
            // before or after, they are ignored. Each command maps to one host call with a fixed
            // argument that is passed through unchanged. Commands not listed, such as scrolling or
            // layout, are ignored here.
            DocumentHeaderViewModel.DocumentCommandEvent += (DocumentCommand p) => {
                if (_SumatraPdfHost == null) return;
                switch (p)
                {
                    case DocumentCommand.FitToPage:
                        _SumatraPdfHost.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlFitPage);
                        break;
                    case DocumentCommand.FitWidthToPage:
                        _SumatraPdfHost.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlFitWidth);
                        break;
                    case DocumentCommand.PageLeft:
                        _SumatraPdfHost.GotoPage((int)SumatraPdfOcx.ESumatraCommands.sctrlGotoPageMin);
                        break;
                    case DocumentCommand.PageRight:
                        _SumatraPdfHost.GotoPage((int)SumatraPdfOcx.ESumatraCommands.sctrlGotoPageMax);
                        break;
                    case DocumentCommand.RotateLeft:
                        _SumatraPdfHost.Rotate((int)SumatraPdfOcx.ESumatraCommands.sctrlRotateBackward);
                        break;
                    case DocumentCommand.RotateRight:
                        _SumatraPdfHost.Rotate((int)SumatraPdfOcx.ESumatraCommands.sctrlRotateForward);
                        break;
                    case DocumentCommand.ZoomIn:
                        _SumatraPdfHost.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlZoomIn);
                        break;
                    case DocumentCommand.ZoomOut:
                        _SumatraPdfHost.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlZoomOut);
                        break;
                    // ResetPage resets the host and also returns the header's brightness and
                    // contrast to their starting values.
                    case DocumentCommand.ResetPage:
                        _SumatraPdfHost.Reset();
                        DocumentHeaderViewModel.ResetBrightnessContrast();
                        break;
                }
            };

            // Slider changes go to the host through a handler that checks for null, because the
            // sliders can move before the host exists.
            DocumentHeaderViewModel.BrightnessContrastChangedEvent += DocumentHeaderViewModel_BrightnessContrastChangedEvent;

            DocumentHeader.DataContext = DocumentHeaderViewModel;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this instance already exists when
        /// the constructor subscribes to it.
        /// </summary>
        private DocumentHeaderViewModel DocumentHeaderViewModel = new DocumentHeaderViewModel();

        /// <summary>
        /// Created in UserControl_Loaded and set back to null in Unload. _WebBrowserHost exists
        /// only for CDA content.
        /// </summary>
        private SumatraPdfHost _SumatraPdfHost = null;
        private WebBrowser _WebBrowserHost = null;

        /// <summary>
        /// Both slider values are passed to the host in the order received. Nothing happens before
        /// load or after unload.
        /// </summary>
        private void DocumentHeaderViewModel_BrightnessContrastChangedEvent(double brightness, double contrast)
        {
            if (_SumatraPdfHost != null)
                _SumatraPdfHost.SetBrightnessContrast(brightness, contrast);
        }

        /// <summary>
        /// Returns null before Loaded and after Unload.
        /// </summary>
        public SumatraPdfHost SumatraPdf
        {
            get
            {
                return _SumatraPdfHost;
            }
        }

        /// <summary>
        /// IsImage, Title and EntityDescription have no storage of their own. They read and write
        /// the header view model, so the header displays them.
        /// </summary>
        public bool IsImage {
            get { return DocumentHeaderViewModel.IsImage; }
            set { DocumentHeaderViewModel.IsImage = value; }
        }

        public string Title
        {
            get { return DocumentHeaderViewModel.Title; }
            set { DocumentHeaderViewModel.Title = value; }
        }

        public string EntityDescription
        {
            get { return DocumentHeaderViewModel.EntityDescription; }
            set { DocumentHeaderViewModel.EntityDescription = value; }
        }

        /// <summary>
        /// Copied into the host on load, attached to every click and page event, and used by
        /// IsDocument before loading.
        /// </summary>
        public string FilePath { get; set; }

        public event Action<int, string> MouseButtonDoubleClicked;
        public event Action<int, string> MouseButtonClicked;

        /// <summary>
        /// The setter always reassigns the brush, blue when true and transparent when false, even
        /// if the value is unchanged.
        /// </summary>
        private bool _Highlight = false;
        public bool Highlight
        {
            get { return _Highlight; }
            set
            {
                HighlightBorder.BorderBrush = value ? Brushes.Blue : Brushes.Transparent;
                _Highlight = value;
            }
        }

        /// <summary>
        /// WPF can raise Loaded more than once, for example after the control is moved in the tree.
        /// The null check keeps a single host per load.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_SumatraPdfHost == null)
            {
                _SumatraPdfHost = new SumatraPdfHost();
                // Handlers are attached before LoadDocument runs, so the first page report is not
                // missed. Later changes to FilePath or Title do not reach the host.
                _SumatraPdfHost.PageChangedEvent += _SumatraPdfHost_PageChangedEvent;
                _SumatraPdfHost.PageDoubleClickedEvent += _SumatraPdfHost_PageDoubleClickedEvent;
                _SumatraPdfHost.PageClickedEvent += _SumatraPdfHost_PageClickedEvent;
                _SumatraPdfHost.FilePath = FilePath;
                _SumatraPdfHost.Title = Title;

                WindowsFormsHost formsHost = new WindowsFormsHost();
                Grid.SetRow(formsHost, 0);
                // Removes any earlier child so that AxHost holds only this WindowsFormsHost.
                AxHost.Children.Clear();
                AxHost.Children.Add(formsHost);

                // On the CDA path the host is never shown. It is kept for GetHtml, IsCDA and the
                // shared event handlers.
                if (_SumatraPdfHost.IsCDA())
                {
                    _WebBrowserHost = new WebBrowser()
                    {
                        IsWebBrowserContextMenuEnabled = false,
                        AllowWebBrowserDrop = false,
                        DocumentText = _SumatraPdfHost.GetHtml()
                    };

                    // DocumentCompleted can fire more than once. Removing each handler before
                    // adding it keeps exactly one subscription on the body. Reporting page 1 of 1
                    // then shows "1 / 1" with paging disabled.
                    _WebBrowserHost.DocumentCompleted += (object browser, WebBrowserDocumentCompletedEventArgs args) => { 
                        _WebBrowserHost.Document.Body.Click -= OnDocumentClick;
                        _WebBrowserHost.Document.Body.Click += OnDocumentClick;
                        _WebBrowserHost.Document.Body.DoubleClick -= OnDocumentDoubleClick;
                        _WebBrowserHost.Document.Body.DoubleClick += OnDocumentDoubleClick;
                        _SumatraPdfHost_PageChangedEvent(1, 1);
                    };

                    formsHost.Child = _WebBrowserHost;
                }
                else
                {
                    formsHost.Child = _SumatraPdfHost;

                    _SumatraPdfHost.LoadDocument();
                }
            }
        }

        /// <summary>
        /// Browser clicks carry no page, so 0 is reported through the same paths the host uses.
        /// </summary>
        private void OnDocumentClick(object sender, HtmlElementEventArgs e)
        {
            _SumatraPdfHost_PageClickedEvent(0);
        }

        private void OnDocumentDoubleClick(object sender, EventArgs e)
        {
            _SumatraPdfHost_PageDoubleClickedEvent(0);
        }

        private void _SumatraPdfHost_PageDoubleClickedEvent(int button)
        {
            if (MouseButtonDoubleClicked != null)
            {
                MouseButtonDoubleClicked(button, FilePath);
            }
        }

        private void _SumatraPdfHost_PageClickedEvent(int button)
        {
            if (MouseButtonClicked != null)
            {
                MouseButtonClicked(button, FilePath);
            }
        }

        public event Action<int, int, string> PageChangedEvent;

        public int CurrentPageNumber { get; set; }

        public int TotalPageCount { get; set; }

        /// <summary>
        /// pageNumber is the current page and pageCount is the total. Example: 3 of 5 gives "3 / 5"
        /// and enables paging in both directions. 5 of 5 turns off CanPageRight. 1 of 1 turns off
        /// every paging flag.
        /// </summary>
        private void _SumatraPdfHost_PageChangedEvent(int pageNumber, int pageCount)
        {
            DocumentHeaderViewModel.IsPageable = pageCount > 1;
            DocumentHeaderViewModel.PageInfo = String.Format("{0} / {1}", pageNumber, pageCount);
            DocumentHeaderViewModel.CanPageLeft = pageCount > 1 && pageNumber != 1;
            DocumentHeaderViewModel.CanPageRight = pageCount > 1 && pageNumber != pageCount;

            // These are stored before PageChangedEvent fires, so listeners that read them see the
            // new values.
            CurrentPageNumber = pageNumber;
            TotalPageCount = pageCount;

            if (PageChangedEvent != null)
            {
                PageChangedEvent(pageNumber, pageCount, FilePath);
            }
        }

        /// <summary>
        /// Visual children are removed first, then the browser and the host are disposed.
        /// UnloadDocument is called only on the non-CDA path, because only that path called
        /// LoadDocument. Each step has its own catch, so a failure in one does not stop the next.
        /// Both fields end as null, and a later Loaded builds a new host.
        /// </summary>
        public void Unload()
        {
            try
            {
                AxHost.Children.Clear();

                try
                {
                    if (_WebBrowserHost != null)
                    {
                        _WebBrowserHost.Dispose();
                        _WebBrowserHost = null;
                    }
                }
                catch(Exception)
                {

                }

                try
                {
                    if (_SumatraPdfHost != null)
                    {
                        if (!_SumatraPdfHost.IsCDA())
                            _SumatraPdfHost.UnloadDocument();

                        _SumatraPdfHost.Dispose();
                        _SumatraPdfHost = null;
                    }
                }
                catch (Exception)
                {

                }
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Only writes the width to the console.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Console.WriteLine("DocumentWindow - Width {0}", ActualWidth);
        }

        public event Action<string> ActiveDocumentEvent;

        /// <summary>
        /// Leaves Highlight unchanged and only raises ActiveDocumentEvent with FilePath.
        /// </summary>
        public void TriggerHighlight()
        {
            if (ActiveDocumentEvent != null)
                ActiveDocumentEvent(FilePath);
        }

        /// <summary>
        /// When a host exists, its IsCDA result decides. Before load, the file extension decides
        /// without regard to case, so "Report.XML" gives false. An empty path counts as a document.
        /// </summary>
        public bool IsDocument()
        {
            if (_SumatraPdfHost != null)
            {
                return !_SumatraPdfHost.IsCDA();
            }
            else if (!String.IsNullOrEmpty(FilePath))
                return !FilePath.ToLower().EndsWith(".xml");
            else
                return true;
        }
    }
}
