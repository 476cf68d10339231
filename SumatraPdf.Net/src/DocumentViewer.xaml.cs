/*
 * Lays out document, image and media windows in a paged grid (`Root` using a `GridPanel`) and
 * keeps exactly one of them as the active, highlighted item. `_DocumentMap` ties each file path to
 * the window object that is also an item in `Root`, so every add, remove and lookup goes through
 * that path key. Clicks, double clicks, page changes and scrolling all route into
 * `HighlightSelectedDocument`, which highlights one item, clears the rest and pushes page,
 * brightness/contrast and toolbar flags into the `DocumentViewerViewModel` held in `DataContext`.
 * Toolbar commands and slider changes act on the highlighted `DocumentWindow` only, and the layout
 * picker popup is parented through the `IOleWindow` handle captured when its button is pressed.
 */
using SumatraPdf.Net.MediaPlayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace SumatraPdf.Net
{
    /// <summary>
    /// Interaction logic for DocumentViewer.xaml
    /// </summary>
    public partial class DocumentViewer : UserControl, IOleWindow
    {
        /// <summary>
        /// Raised with whatever object a media window reports when it creates a bookmark;
        /// `OnBookmarkCreated` forwards it here.
        /// </summary>
        public event Action<object> BookmarkCreatedEvent;

        /// <summary>
        /// Extensions that mark a non-media file as an image, which changes the toolbar flags set
        /// on selection.
        /// </summary>
        private List<string> _ImageTypes = new List<string>() { ".bmp", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".gif" };
        /// <summary>
        /// Extensions routed to `MediaWindow` instead of `DocumentWindow`; audio such as .mp3 is
        /// included, so audio also gets a media window.
        /// </summary>
        private List<string> _VideoTypes = new List<string>() { ".mp4", ".wmv", ".mov", ".mpg", ".mp3", ".avi" };

        /// <summary>
        /// Stays null when creating the COM object throws, because the constructor swallows the
        /// exception.
        /// </summary>
        LAYOUTSELECTLib.LayoutSelect LayoutSelect;
        /// <summary>
        /// Owner window handle captured each time the layout button is pressed and returned by
        /// `GetWindow`; it is zero until then.
        /// </summary>
        IntPtr HwndPtr;

        /// <summary>
        /// Keyed by the exact file path string passed to `AddDocument`; each value is the same
        /// `DocumentWindow` or `MediaWindow` instance held in `Root.Items`, so the map and the
        /// items list must be changed together.
        /// </summary>
        private Dictionary<string, object> _DocumentMap = new Dictionary<string, object>();
        private string _activeDocumentPath = string.Empty;

        /// <summary>
        /// Setting a new path while another one was already active calls `TriggerHighlight` on the
        /// new path before storing it; for example, going from a.pdf to b.pdf triggers b.pdf, but
        /// going from empty to a.pdf or from a.pdf to empty triggers nothing.
        /// </summary>
        private string ActiveDocumentPath
        {
            get { return _activeDocumentPath; }
            set
            {
                if (_activeDocumentPath != value)
                {
                    if (!string.IsNullOrEmpty(_activeDocumentPath) && !string.IsNullOrEmpty(value) && _activeDocumentPath != value)
                    {
                        TriggerHighlight(value);
                    }

                    _activeDocumentPath = value;
                }
            }
        }

        #region procedures

        #region public procedures

        #region fire or receive events

        /// <summary>
        /// The layout picker is created here and its failure is swallowed, so the viewer still
        /// loads without the picker.
        /// </summary>
        public DocumentViewer()
        {
            InitializeComponent();

            // The toolbar binds to this view model; its commands, sliders and scroll requests act
            // on the highlighted document and the grid.
            var viewModel = new DocumentViewerViewModel();
            viewModel.DocumentCommandEvent += DocumentViewerViewModel_DocumentCommandEvent;
            viewModel.BrightnessContrastChangedEvent += DocumentViewerViewModel_BrightnessContrastChangedEvent;
            viewModel.ScrollEvent += DocumentViewer_ScrollEvent;
            viewModel.LayoutSelectEvent += DocumentViewer_LayoutSelectEvent;
            DataContext = viewModel;

            try
            {
                LayoutSelect = new LAYOUTSELECTLib.LayoutSelect();
                LayoutSelect.LayoutSelected += LayoutSelect_LayoutSelected;
            }
            catch (Exception)
            {
            }

        }

        private void DocumentViewer_LayoutSelectEvent()
        {
            
        }


        /// <summary>
        /// The raw slider values are stored on the control so `RaiseBrightnessContrast` can restore
        /// them later, while the rendering call gets them scaled by 0.05; a brightness of 20 is
        /// applied as 1.0.
        /// </summary>
        private void DocumentViewerViewModel_BrightnessContrastChangedEvent(double brightness, double contrast)
        {
            try
            {
                // Like a toolbar command, the change goes to the first highlighted
                // `DocumentWindow`, also when `HighlightDocuments` highlighted several.
                var activeDocument = Root.Items.OfType<DocumentWindow>().ToList().FirstOrDefault(item => item.Highlight == true);
                if (activeDocument != null && activeDocument.SumatraPdf != null)
                {
                    activeDocument.SumatraPdf.Brightness = brightness;
                    activeDocument.SumatraPdf.Contrast = contrast;
                    activeDocument.SumatraPdf.SetBrightnessContrast(brightness*0.05, contrast*0.05);
                }
            }
            catch (Exception)
            {
            }            
        }

        /// <summary>
        /// Applies the command to the first highlighted `DocumentWindow` that has a `SumatraPdf`
        /// control and then stops; media windows are never targeted, and any exception is
        /// swallowed.
        /// </summary>
        private void ExecuteDocumentCommand(DocumentCommand command)
        {
            try
            {
                foreach (var item in Root.Items)
                {
                    var document = item as DocumentWindow;

                    if (document == null || document.SumatraPdf == null) continue;

                    if (document.Highlight == true)
                    {
                        switch (command)
                        {
                            case DocumentCommand.FitToPage: document.SumatraPdf.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlFitPage); break;
                            case DocumentCommand.FitWidthToPage: document.SumatraPdf.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlFitWidth); break;
                            case DocumentCommand.PageLeft: document.SumatraPdf.GotoPage((int)SumatraPdfOcx.ESumatraCommands.sctrlGotoPageMin); break;
                            case DocumentCommand.PageRight: document.SumatraPdf.GotoPage((int)SumatraPdfOcx.ESumatraCommands.sctrlGotoPageMax); break;
                            case DocumentCommand.RotateLeft: document.SumatraPdf.Rotate((int)SumatraPdfOcx.ESumatraCommands.sctrlRotateBackward); break;
                            case DocumentCommand.RotateRight: document.SumatraPdf.Rotate((int)SumatraPdfOcx.ESumatraCommands.sctrlRotateForward); break;
                            case DocumentCommand.ZoomIn: document.SumatraPdf.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlZoomIn); break;
                            case DocumentCommand.ZoomOut: document.SumatraPdf.Zoom((int)SumatraPdfOcx.ESumatraCommands.sctrlZoomOut); break;                            
                            // Reset also returns the view model's brightness and contrast to their
                            // defaults, which requires `DataContext` to be a
                            // `DocumentViewerViewModel`.
                            case DocumentCommand.ResetPage:
                                document.SumatraPdf.Reset();
                                ((DocumentViewerViewModel)this.DataContext).ResetBrightnessContrast();
                                break;
                        }

                        // Leaves the loop after the first highlighted document so a command is
                        // never applied twice.
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }            
        }

        private void DocumentViewerViewModel_DocumentCommandEvent(DocumentCommand command)
        {
            ExecuteDocumentCommand(command);
        }

        /// <summary>
        /// Callback from the layout picker; after the grid changes size, the active document is
        /// re-highlighted and its page is scrolled into view.
        /// </summary>
        private void LayoutSelect_LayoutSelected(int rows, int columns)
        {
            var panel = GetItemsPanel(Root);
            panel.SetRowsColumns(rows, columns);

            var document = GetDocument(ActiveDocumentPath);
            if (document != null)
            {
                HighlightSelectedDocument(ActiveDocumentPath);

                panel.EnsureVisible(Root.Items.IndexOf(document));
            }                        
        }

        /// <summary>
        /// After scrolling, the first item on the newly visible page becomes the selection, but
        /// only if that item is a `DocumentWindow`.
        /// </summary>
        private void DocumentViewer_ScrollEvent(bool forward)
        {
            var panel = GetItemsPanel(Root);
            if (panel != null)
            {
                panel.Scroll(forward);
                var pos = panel.GetScrollPos();
                if (pos != -1 && pos < this.Root.Items.Count)
                {
                    // Converts the page position into the index of its first item; page 2 of a 2×3
                    // layout starts at item 2 × 6 = 12.
                    var index = pos == 0 ? 0 : pos * (panel.Rows * panel.Columns);
                    var item = Root.Items[index];
                    if (item != null && item is DocumentWindow)
                    {
                        // Reverse lookup by reference finds the path that owns this window, since
                        // highlighting works on paths.
                        var regularDocumentPair = _DocumentMap.SingleOrDefault(pair => pair.Value == item);
                        HighlightSelectedDocument(regularDocumentPair.Key);
                        panel.EnsureVisible(index);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the ItemsPanel from an ItemsControl 
        /// </summary>
        /// <param name="itemsControl"></param>
        /// <returns><see cref="GridPanel"/></returns>
        private GridPanel GetItemsPanel(DependencyObject itemsControl)
        {
            // Walks the visual tree, so this returns null until the `ItemsControl` template has
            // been applied, and also when the panel is not a `GridPanel`.
            var itemsPresenter = UIHelper.GetVisualChild<ItemsPresenter>(itemsControl);

            if (itemsPresenter == null)
                return null;

            var itemsPanel = VisualTreeHelper.GetChild(itemsPresenter, 0) as Panel;

            if (itemsPanel == null)
                return null;

            return itemsPanel as GridPanel;
        }

        /// <summary>
        /// Toggles full screen for the clicked item by its index in `Root.Items`; when the toggle
        /// leaves full screen, the scroll position from before is restored.
        /// </summary>
        private void child_MouseButtonDoubleClicked(int button, string filePath)
        {
            object document = null;
            _DocumentMap.TryGetValue(filePath, out document);
            
            if(document != null)
            {
                if (document.GetType() == typeof(MediaWindow))
                {
                    var mediaWindow = (MediaWindow)document;
                    // A media window sets this flag for a double click it wants to keep for
                    // itself; the flag is cleared and the event is consumed without changing full
                    // screen.
                    if (mediaWindow.MouseDoubleClicked == true)
                    {
                        mediaWindow.MouseDoubleClicked = false;
                        return;
                    }
                }
            }

            var index = GetDocumentIndex(filePath);

            if (index == -1) return;

            GetItemsPanel(Root).FullScreen(index);

            if (GetItemsPanel(Root).IsFullScreen == false)
            {
                GetItemsPanel(Root).ScrollToPreviousPos();
            }
        }

        /// <summary>
        /// Returns null for unknown paths; a null path makes `TryGetValue` throw
        /// `ArgumentNullException`.
        /// </summary>
        private object GetDocument(string filePath)
        {
            object document = null;
            _DocumentMap.TryGetValue(filePath, out document);
            return document;
        }

        private int GetDocumentIndex(string filePath)
        {
            var document = GetDocument(filePath);
            return (document != null ? Root.Items.IndexOf(document) : -1);
        }

        /// <summary>
        /// Makes the document the single highlighted one and scrolls its grid page into view;
        /// unknown paths are ignored.
        /// </summary>
        public void SelectDocument(string filePath)
        {
            var document = GetDocument(filePath);

            if (document != null)
            {
                var panel = GetItemsPanel(Root);

                HighlightSelectedDocument(filePath);

                panel.EnsureVisible(Root.Items.IndexOf(document));
            }
        }

        /// <summary>
        /// The window type is chosen by extension with the same list `AddDocument` used to create
        /// it, so the cast matches; for example, "Clip.MP4" lowers to ".mp4" and is treated as
        /// media.
        /// </summary>
        public void HighlightDocument(string filePath, bool highlight)
        {
            var document = GetDocument(filePath);
            if (document != null)
            {
                var isVideo = _VideoTypes.Contains(Path.GetExtension(filePath).ToLower()) ? true : false;

                if (isVideo)
                {
                    var mediaWindow = (MediaWindow)document;
                    mediaWindow.Highlight = highlight;
                }
                else
                {
                    var documentWindow = (DocumentWindow)document;
                    documentWindow.Highlight = highlight;
                }

                // Updating the active path can fire `TriggerHighlight` on the document, even when
                // `highlight` is false.
                ActiveDocumentPath = filePath;
            }            
        }

        /// <summary>
        /// Sets each window's highlight by membership in `filePaths`, with a null list clearing all
        /// of them, and then re-highlights the active document so it keeps its state.
        /// </summary>
        public void HighlightDocuments(List<string> filePaths)
        {
            foreach (var pair in _DocumentMap)
            {
                if (pair.Value.GetType() == typeof(DocumentWindow))
                {
                    ((DocumentWindow)pair.Value).Highlight = filePaths != null ? filePaths.Contains(pair.Key) : false;
                }

                if (pair.Value.GetType() == typeof(MediaWindow))
                {
                    ((MediaWindow)pair.Value).Highlight = filePaths != null ? filePaths.Contains(pair.Key) : false;
                }
            }

            // Retain State after highlight filepaths
            if (string.IsNullOrEmpty(this.ActiveDocumentPath)) return;

            // Highlight the selected document
            HighlightDocument(this.ActiveDocumentPath, true);
        }

        /// <summary>
        /// Duplicate paths are ignored, so a file appears at most once; the window type is chosen
        /// by lowered extension against `_VideoTypes`.
        /// </summary>
        public void AddDocument(string title, string entityDescription, string filePath, Action<string> highlightDelegate)
        {
            var isVideo = _VideoTypes.Contains(Path.GetExtension(filePath).ToLower()) ? true : false;

            DocumentWindow document = null;
            MediaWindow mediaWindow = null;

            if (GetDocument(filePath) != null) return;

            // Both Video & Audio
            if (isVideo)
            {
                mediaWindow = new MediaWindow();
                mediaWindow.Title = title;
                mediaWindow.EntityDescription = entityDescription;
                mediaWindow.FilePath = filePath;
                mediaWindow.MouseButtonDoubleClicked += child_MouseButtonDoubleClicked;
                mediaWindow.MouseButtonClicked += child_MouseButtonClicked;
                mediaWindow.BookmarkCreatedEvent += OnBookmarkCreated;
            }
            // other documents
            else
            {
                // Create a new document
                document = new DocumentWindow();
                document.Title = title;
                document.EntityDescription = entityDescription;
                document.FilePath = filePath;
                document.IsImage = _ImageTypes.Contains(Path.GetExtension(filePath).ToLower());
                document.MouseButtonDoubleClicked += child_MouseButtonDoubleClicked;
                document.MouseButtonClicked += child_MouseButtonClicked;
                document.PageChangedEvent += document_PageChangedEvent;
                // The caller's delegate is wired straight to the document window's active-document
                // event and is not stored here.
                document.ActiveDocumentEvent += highlightDelegate;
            }

            object baseDocument = null;
            if (isVideo) baseDocument = mediaWindow;
            else baseDocument = document;

            // save document bookkeeping
            _DocumentMap.Add(filePath, baseDocument);
            // Registered in the map first and then added to the items, so index lookups work from
            // this point on.
            Root.Items.Add(baseDocument);            

            // Forces a layout pass right away so the new window is arranged before the caller
            // continues.
            Root.UpdateLayout();
        }

        /// <summary>
        /// Same as the four-argument form, with no active-document delegate.
        /// </summary>
        public void AddDocument(string title, string entityDescription, string filePath)
        {
            AddDocument(title, entityDescription, filePath, null);
        }

        /// <summary>
        /// Forwards a media window's bookmark only when something has subscribed.
        /// </summary>
        private void OnBookmarkCreated(object bookmark)
        {
            if (BookmarkCreatedEvent != null)
            {
                BookmarkCreatedEvent(bookmark);
            }
        }

        private void mediaWindow_MouseButtonClicked(int button, string filePath)
        {
            HighlightSelectedDocument(filePath);
        }

        private void mediaWindow_MouseButtonDoubleClicked(int button, string filePath)
        {
            var index = GetDocumentIndex(filePath);
            if (index == -1) return;

            GetItemsPanel(Root).FullScreen(index);

            if (GetItemsPanel(Root).IsFullScreen == false)
            {
                GetItemsPanel(Root).ScrollToPreviousPos();
            }
        }

        /// <summary>
        /// A page change only refreshes the toolbar when it comes from the active document, which
        /// is done by re-running the selection.
        /// </summary>
        private void document_PageChangedEvent(int pageNumber, int pageCount, string filePath)
        {
            if (ActiveDocumentPath == filePath) HighlightSelectedDocument(filePath);
        }

        #endregion

        /// <summary>
        /// Highlights the given path, then in a single pass over the map either publishes that
        /// entry's page count, brightness/contrast and image/video flags to the view model, or
        /// clears the highlight on every other entry.
        /// </summary>
        public void HighlightSelectedDocument(string filePath)
        {
            // Highlight the selected document
            HighlightDocument(filePath, true);

            // unhighlight all the other documents
            var isVideo = _VideoTypes.Contains(Path.GetExtension(filePath).ToLower()) ? true : false;

            foreach (var pair in _DocumentMap)
            {                
                if (pair.Key.CompareTo(filePath) == 0)
                {
                    if (isVideo == false)
                    {
                        //not a video or audio
                        var document = (pair.Value as DocumentWindow);
                        if (document != null)
                        {
                            // For example, page 1 of 3 leaves the view model able to page right
                            // but not left.
                            UpdatePageInfo(document.CurrentPageNumber, document.TotalPageCount);
                            RaiseBrightnessContrast(document);
                        }
                        

                        ((DocumentViewerViewModel)this.DataContext).IsImage = document.IsImage;
                        ((DocumentViewerViewModel)this.DataContext).IsNotVideo = document.IsDocument();
                    }
                    else
                    {
                        ((DocumentViewerViewModel)this.DataContext).IsImage = false;
                        ((DocumentViewerViewModel)this.DataContext).IsNotVideo = false;
                    }
                }

                else
                {
                    if (pair.Value == null) continue;

                    if (pair.Value.GetType() == typeof(MediaWindow))
                    {
                        ((MediaWindow)pair.Value).Highlight = false;
                    }
                    else
                    {
                        ((DocumentWindow)pair.Value).Highlight = false;
                    }
                }
            }
        }

        /// <summary>
        /// A single click on any child window makes it the selected document.
        /// </summary>
        private void child_MouseButtonClicked(int button, string filePath)
        {
            HighlightSelectedDocument(filePath);
        }

        /// <summary>
        /// Removes the path from the map, lets the window release its content through `Unload`,
        /// then takes it out of the grid; any value that is not a `DocumentWindow` is treated as a
        /// `MediaWindow`, and unknown paths are ignored.
        /// </summary>
        public void RemoveDocument(string filePath)
        {
            var document = GetDocument(filePath);

            if (document != null)
            {
                _DocumentMap.Remove(filePath);

                if (document.GetType() == typeof(DocumentWindow))
                {
                    ((DocumentWindow)document).Unload();
                }
                else
                {
                    ((MediaWindow)document).Unload();
                }                
                Root.Items.Remove(document);
                Root.UpdateLayout();
            }
        }

        /// <summary>
        /// Returns false when the panel does not exist yet, meaning before the template is applied;
        /// otherwise it changes the grid only if the size differs and reports true either way.
        /// </summary>
        public bool SetLayout(int rows, int columns)
        {
            var panel = GetItemsPanel(Root);
            if (panel == null)
                return false;
            
            if (rows != panel.Rows || columns != panel.Columns)
            {
                panel.SetRowsColumns(rows, columns);
            }

            return true;
        }

        /// <summary>
        /// Only document windows react; media windows and unknown paths are ignored.
        /// </summary>
        public void TriggerHighlight(string filePath)
        {
            var document = GetDocument(filePath);
            if (document != null)
            {
                if (document is DocumentWindow)
                {
                    (document as DocumentWindow).TriggerHighlight();
                }
            }
        }
        #endregion

        #region private

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/system.windows.controls.toolbar.loaded.aspx
        /// http://stackoverflow.com/questions/3438125/collapsing-and-hiding-toolbar-overflow-grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the toolbar's overflow part, found by its template part name; templates
            // without that part are left unchanged.
            var toolBar = sender as ToolBar;

            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        /// <summary>
        /// Exposes the grid between the toolbar and the document grid so callers can host extra
        /// content over the documents.
        /// </summary>
        public Grid ControlHost
        {
            get { return ControlHostGrid; }
        }


        /// <summary>
        /// The click is marked handled so the button does not process it further, and the owner
        /// handle is captured so that `GetWindow` can give the popup a parent when this control is
        /// passed to `Show`.
        /// </summary>
        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Without the picker (its creation failed in the constructor) the button does nothing.
            if (LayoutSelect == null) return;

            WindowInteropHelper helper = new WindowInteropHelper(Window.GetWindow(this));
            HwndPtr = helper.Handle;

            LayoutSelect.Options = 0;

            // `Show` takes screen coordinates, so the mouse position is converted from control
            // space.
            Point position = this.PointToScreen(Mouse.GetPosition(this));
            LayoutSelect.Show(this, GetItemsPanel(Root).Rows, GetItemsPanel(Root).Columns, 8, 8, (int)position.X, (int)position.Y);
        }

        /// <summary>
        /// Only a `DocumentViewerViewModel` rebinds the sliders to its brightness and contrast view
        /// models; any other `DataContext` leaves them as they are.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is DocumentViewerViewModel)
            {
                BrightnessSlider.DataContext = ((DocumentViewerViewModel)this.DataContext).BrightnessViewModel;
                ContrastSlider.DataContext = ((DocumentViewerViewModel)this.DataContext).ContrastViewModel;
            }
        }

        #endregion

        /// <summary>
        /// One page gives "1 / 1" with paging disabled; page 3 of 3 gives "3 / 3" with left enabled
        /// and right disabled.
        /// </summary>
        private void UpdatePageInfo(int currentPage, int totalPageCount)
        {
            ((DocumentViewerViewModel)this.DataContext).IsPageable = totalPageCount > 1 ? true : false;
            ((DocumentViewerViewModel)this.DataContext).PageInfo = string.Format("{0} / {1}", currentPage, totalPageCount);
            ((DocumentViewerViewModel)this.DataContext).CanPageLeft = totalPageCount > 1 && currentPage != 1 ? true : false;
            ((DocumentViewerViewModel)this.DataContext).CanPageRight = totalPageCount > 1 && currentPage != totalPageCount ? true : false;
        }

        /// <summary>
        /// Sends the raw stored values, not the 0.05-scaled ones, so the sliders return to the
        /// positions they had for this document.
        /// </summary>
        public void RaiseBrightnessContrast(DocumentWindow document)
        {
            if(document != null && document.SumatraPdf != null)
                ((DocumentViewerViewModel)this.DataContext).RaiseBrightnessContrast(document.SumatraPdf.Brightness, document.SumatraPdf.Contrast);
        }

        /// <summary>
        /// `IOleWindow` member that hands the native popup the owner handle captured by the layout
        /// button.
        /// </summary>
        public void GetWindow(out IntPtr phwnd)
        {
            phwnd = HwndPtr;
        }

        /// <summary>
        /// `IOleWindow` member with no behavior here.
        /// </summary>
        public void ContextSensitiveHelp(bool fEnterMode)
        {
        }

        /// <summary>
        /// Invalidates rendering first, then runs layout synchronously so the redraw reflects
        /// current sizes.
        /// </summary>
        public void ForceRefresh()
        {
            this.InvalidateVisual();
            this.UpdateLayout();
        }
    }
}
