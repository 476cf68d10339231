/*
 * Shows the files of Study entities in one of two hosted viewers, a document viewer or a media
 * viewer, picked by whether the first image set holds a file with a listed video extension. The
 * viewer instance is stored on the view model, so a reloaded view reuses it instead of creating a
 * new one. An EntitiesView placed in the viewer's ControlHost reports mouse hover, which
 * highlights that entity's files. Load, close and display messages are marshalled onto the UI
 * dispatcher and add, remove or select files in whichever viewer is active. UserControl_Loaded
 * sets isExistingContents, and the first OnEntityLoad clears it; only later loads may rebuild the
 * viewer when the kind of content changes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.RadCore.Net;
using VELVOVO.EHRDisplay.Viewer.Message;
using VELVOVO.EHRDisplay.Viewer.ViewModel;
using System.IO;
using System.Windows.Controls.Primitives;
using SumatraPdf.Net;
using DocumentViewer = SumatraPdf.Net.DocumentViewer;
using System.Linq;
using MediaViewer.Net;

namespace VELVOVO.EHRDisplay.Viewer.View
{
    /// <summary>
    /// Interaction logic for DocumentView.xaml
    /// </summary>
    public partial class DocumentView : UserControl
    {
        #region Private Controls
        private DocumentViewer _documentViewer;
        /// <summary>
        /// Extensions include the leading dot, matching what Path.GetExtension returns;
        /// IsCollectionVideo lower-cases before comparing, so ".MP4" also counts as video.
        /// </summary>
        private List<string> _VideoTypes= new List<string>() { ".asf", ".asx", ".avi" ,".wav",".wma",".wax",".wm",".wmv",".wvx",".mp4" };
        public DocumentViewer DocumentViewer
        {
            get { return _documentViewer; }
            private set { _documentViewer = value; }
        }

        private MediaViewerWindow _mediaViewer;
        public MediaViewerWindow MediaViewer
        {
            get { return _mediaViewer; }
            private set { _mediaViewer = value; }
        }


        #endregion



        /// <summary>
        /// Decides which of the two viewers every handler talks to; recomputed from the first image
        /// set in UserControl_Loaded and on each load.
        /// </summary>
        private bool isVideo = false;
        /// <summary>
        /// While true, OnEntityLoad keeps the viewer built in UserControl_Loaded instead of
        /// rebuilding it; OnEntityLoad sets it to false after each run.
        /// </summary>
        private bool isExistingContents = true;
        public DocumentView()
        {
            InitializeComponent();
            // Each handler marshals its work onto the application dispatcher itself, so the
            // messages may arrive on any thread.
            EntityLoadMessage.Register(this, (action) => OnEntityLoad(action));
            EntityCloseMessage.Register(this, (action) => OnEntityClose(action));
            EntityDisplayMessage.Register(this, (action) => OnEntityDisplay(action));
        }

        /// <summary>
        /// Only a Study entity with at least one file reacts: the first file of the series is
        /// selected, and also highlighted in the document viewer. For example, a double-click on a
        /// series in an EntityView lands on that series' first file.
        /// </summary>
        void OnEntityDisplay(EntityDisplayMessage.Data data)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (data.SeriesDescriptor != null && data.SeriesDescriptor.EntityType == EHREntityType.TIUNote)
                {
                    if (data.SeriesDescriptor.ImageCollection != null && data.SeriesDescriptor.ImageCollection.Count > 0)
                    {
                        if (!isVideo)
                        {
                            DocumentViewer.SelectDocument(data.SeriesDescriptor.ImageCollection[0].ImageFilePath);
                            DocumentViewer.HighlightSelectedDocument(data.SeriesDescriptor.ImageCollection[0].ImageFilePath);
                        }
                        else
                        {
                            MediaViewer.SelectDocument(data.SeriesDescriptor.ImageCollection[0].ImageFilePath);
                        }
                       
                    }
                }
            });
        }

        /// <summary>
        /// Returns true at the first file with a listed extension, so a set of three PDFs and one
        /// ".avi" counts as video. Files without an extension are skipped, and an empty list gives
        /// false.
        /// </summary>
        private bool IsCollectionVideo(List<ImageDescriptor> data)
        {
            bool isVideoSet = false;
            foreach (var item in data)
            {
                var  Extension=Path.GetExtension(item.ImageFilePath);
                if(string.IsNullOrEmpty(Extension))
                    continue;
                Extension = Extension.ToLower();
                if(_VideoTypes.Contains(Extension))
                {
                    isVideoSet = true;
                    break;
                }
            }
            return isVideoSet;
        }

        /// <summary>
        /// Uses only the first image set to choose the viewer kind (false when there are none).
        /// Takes the viewer stored on the view model or creates one and flags SetLayout so the grid
        /// layout gets applied. It then hosts a new EntitiesView and loads the current image sets.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (DocumentViewModel)DataContext;
            isVideo = viewModel.ImageSetCollection.Count > 0 ? IsCollectionVideo(viewModel.ImageSetCollection[0].SeriesDescriptor.ImageCollection) : false;

            // Reset so that the OnEntityLoad call below keeps this viewer rather than rebuilding
            // it.
            isExistingContents = true;
            if (!isVideo)
            {
                if (viewModel.DocumentViewer == null)
                {
                    DocumentViewer = new DocumentViewer();                   
                    // Bookmarks are forwarded only from a document viewer created here;
                    // ReInitializeViewers does not subscribe.
                    DocumentViewer.BookmarkCreatedEvent += this.DocumentViewer_BookmarkCreatedEvent;
                    viewModel.DocumentViewer = DocumentViewer;
                    viewModel.SetLayout = true;
                }
                else
                {
                    DocumentViewer = (DocumentViewer)viewModel.DocumentViewer;
                }
                // Row 1 is the star-sized row of Root; the Auto row 0 stays empty.
                Grid.SetRow(DocumentViewer, 1);
                // Clearing first leaves Root holding only the one active viewer.
                Root.Children.Clear();
                Root.Children.Add(DocumentViewer);

                // A new EntitiesView replaces any earlier one in the host and shares this view's
                // view model, so it lists the same Entities the viewer's files belong to.
                var entitiesView = new EntitiesView();
                entitiesView.EntityHighlightEvent += this.entitiesView_EntityHighlightEvent;
                DocumentViewer.ControlHost.Children.Clear();
                DocumentViewer.ControlHost.Children.Add(entitiesView);
                entitiesView.DataContext = viewModel;

                // A synchronous layout pass measures and arranges the viewer before documents are
                // added to it.
                UpdateLayout();
                // Files that the view model already marks as loaded are skipped, so a reused
                // viewer gets no duplicates.
                OnEntityLoad(viewModel.ImageSetCollection);

                
                DocumentViewer.ForceRefresh();
            }
            else
            {
                if (viewModel.DocumentViewer == null)
                {
                    MediaViewer = new MediaViewerWindow();
                    viewModel.DocumentViewer = MediaViewer;
                    viewModel.SetLayout = true;
                }
                else
                {
                    MediaViewer = (MediaViewerWindow)viewModel.DocumentViewer;
                }
                Grid.SetRow(MediaViewer, 1);
                Root.Children.Clear();
                Root.Children.Add(MediaViewer);


                var entitiesView = new EntitiesView();
                entitiesView.EntityHighlightEvent += this.entitiesView_EntityHighlightEvent;
                MediaViewer.ControlHost.Children.Clear();
                MediaViewer.ControlHost.Children.Add(entitiesView);
                entitiesView.DataContext = viewModel;

                UpdateLayout();

                OnEntityLoad(viewModel.ImageSetCollection);

                MediaViewer.ForceRefresh();
            }
       }

        /// <summary>
        /// On mouse enter, passes every file path of the hovered entity; on leave, passes null. A
        /// data context that is not an EntityViewModel is ignored.
        /// </summary>
        private void entitiesView_EntityHighlightEvent(object entity, bool highlight)
        {
            if (entity is EntityViewModel)
            {
                var documents = highlight ? (entity as EntityViewModel).EntityDescriptor.ImageCollection.Select(x=>x.ImageFilePath).ToList() : null;
                if (!isVideo)
                {
                    DocumentViewer.HighlightDocuments(documents);
                }
                else
                {
                    MediaViewer.HighlightDocuments(documents);
                }
            }
        }

        /// <summary>
        /// Repeats the hosting steps of UserControl_Loaded but does not load documents or subscribe
        /// to bookmarks. Its caller has already cleared viewModel.DocumentViewer, so it always
        /// creates a new viewer of the current kind.
        /// </summary>
        private void ReInitializeViewers(DocumentViewModel viewModel)
        {
            if (!isVideo)
            {
                if (viewModel.DocumentViewer == null)
                {
                    DocumentViewer = new DocumentViewer();
                    viewModel.DocumentViewer = DocumentViewer;
                    viewModel.SetLayout = true;
                }
                else
                {
                    DocumentViewer = (DocumentViewer)viewModel.DocumentViewer;
                }
                Grid.SetRow(DocumentViewer, 1);
                Root.Children.Clear();
                Root.Children.Add(DocumentViewer);

                var entitiesView = new EntitiesView();
                entitiesView.EntityHighlightEvent += this.entitiesView_EntityHighlightEvent;
                DocumentViewer.ControlHost.Children.Clear();
                DocumentViewer.ControlHost.Children.Add(entitiesView);
                entitiesView.DataContext = viewModel;

                UpdateLayout();
                DocumentViewer.ForceRefresh();
            }
            else
            {
                if (viewModel.DocumentViewer == null)
                {
                    MediaViewer = new MediaViewerWindow();
                    viewModel.DocumentViewer = MediaViewer;
                    viewModel.SetLayout = true;
                }
                else
                {
                    MediaViewer = (MediaViewerWindow)viewModel.DocumentViewer;
                }
                Grid.SetRow(MediaViewer, 1);
                Root.Children.Clear();
                Root.Children.Add(MediaViewer);

                var entitiesView = new EntitiesView();
                entitiesView.EntityHighlightEvent += this.entitiesView_EntityHighlightEvent;
                MediaViewer.ControlHost.Children.Clear();
                MediaViewer.ControlHost.Children.Add(entitiesView);
                entitiesView.DataContext = viewModel;

                UpdateLayout();
                MediaViewer.ForceRefresh();
            }
        }
        /// <summary>
        /// Recomputes the viewer kind and rebuilds the viewer when the content kind changed. It
        /// then applies the grid layout if needed, adds files not yet loaded and selects one of
        /// them.
        /// </summary>
        private void OnEntityLoad(List<ImageSet> ImageSetList)
        {
          
            Application.Current.Dispatcher.Invoke(() =>
            {
                var viewModel = (DocumentViewModel)DataContext;

                // Read from the view model's first image set, not from the ImageSetList argument.
                isVideo = viewModel.ImageSetCollection.Count > 0 ? IsCollectionVideo(viewModel.ImageSetCollection[0].SeriesDescriptor.ImageCollection) : false;
                // Example: a view first loaded with documents then gets a video set, so isVideo is
                // true and MediaViewer is null, and a media viewer is built. A later document set
                // finds the media viewer active and builds a new document viewer; a load of the
                // active kind keeps the active viewer and its files.
                if(!isExistingContents)
                {
                   if (!isVideo)
                   {
                       if ((DocumentViewer == null) || (viewModel.DocumentViewer != DocumentViewer))
                       {
                           viewModel.DocumentViewer = null;
                         ReInitializeViewers(viewModel);
                         viewModel.SetLayout = true;
                       }
                   }
                   else
                   {
                       if ((MediaViewer == null) || (viewModel.DocumentViewer != MediaViewer))
                       {
                           viewModel.DocumentViewer = null;
                         ReInitializeViewers(viewModel);
                         viewModel.SetLayout = true;
                       }
                   }
                }
                
                // SetLayout stays true until the viewer accepts the layout, so a layout that
                // returns false is tried again on the next load.
                if (viewModel.SetLayout)
                {
                    // Missing or non-positive settings fall back to 1; for example, Rows 0 and
                    // Columns 3 give a 1 by 3 grid.
                    int rows = Settings.Instance.GetIntValue("Notes.ImageBox.Rows", 0);
                    if (rows <= 0) rows = 1;
                    int columns = Settings.Instance.GetIntValue("Notes.ImageBox.Columns", 0);
                    if (columns <= 0) columns = 1;
                    if (!isVideo)
                    {
                        if (DocumentViewer.SetLayout(rows, columns))
                        {
                            viewModel.SetLayout = false;
                        }
                    }
                    else
                    {
                        if (MediaViewer.SetLayout(rows, columns))
                        {
                            viewModel.SetLayout = false;
                        }
                    }
                }
                
                // select lets only one newly added file be selected per call; denote lets the
                // document viewer highlight only once.
                bool select = true;
                bool denote = true;
                foreach (var ImageSet in ImageSetList)
                {
                    if (ImageSet.SeriesDescriptor.EntityType == EHREntityType.TIUNote)
                    {
                        foreach (var imageDescriptor in ImageSet.SeriesDescriptor.ImageCollection)
                        {
                            // A file already loaded is neither added again nor considered for
                            // selection.
                            if (!viewModel.IsLoaded(imageDescriptor.ImageFilePath))
                            {
                                if (!isVideo)
                                {
                                    // Clicking this document in the viewer calls NavigateEntity
                                    // with its path.
                                    DocumentViewer.AddDocument(imageDescriptor.Title, ImageSet.EntityDisplayName, imageDescriptor.ImageFilePath, (fileName) => NavigateEntity(fileName));
                                }
                                else
                                {
                                    MediaViewer.AddDocument(imageDescriptor.Title, ImageSet.EntityDisplayName, imageDescriptor.ImageFilePath);
                                }
                                // Marked right after adding so later load messages skip it.
                                viewModel.SetLoadedState(imageDescriptor.ImageFilePath, true);
                                if (select)
                                {
                                    // A pending SelectedFilePath delays selection until a
                                    // case-insensitive match is added, which consumes it. Example:
                                    // pending "B.pdf" with new files A.pdf and B.pdf adds A
                                    // without selecting it, then adds, selects and highlights B.
                                    if (!String.IsNullOrEmpty(viewModel.SelectedFilePath))
                                    {
                                        if (String.Compare(viewModel.SelectedFilePath, imageDescriptor.ImageFilePath, true) == 0)
                                        {
                                            viewModel.SelectedFilePath = string.Empty;
                                            denote = true;
                                        }                                       
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    if (!isVideo)
                                    {
                                        DocumentViewer.SelectDocument(imageDescriptor.ImageFilePath);
                                        if (denote)
                                        {
                                            DocumentViewer.HighlightSelectedDocument(imageDescriptor.ImageFilePath);
                                            denote = false;
                                        }
                                    }
                                    else
                                    {
                                        // The media viewer has no highlight step; selection alone
                                        // marks the file.
                                        MediaViewer.SelectDocument(imageDescriptor.ImageFilePath);
                                    }
                                    select = false;
                                }
                            }
                        }
                    }
                }
            });
            // Dispatcher.Invoke runs synchronously, so this flag changes only after the load above
            // has finished.
            isExistingContents = false;
        }
        /// <summary>
        /// Removes every file of a closed Study entity from each viewer that exists, whichever kind
        /// is active. Any exception is caught and ignored.
        /// </summary>
        private void OnEntityClose(EHREntityDescriptor ed)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    if (ed.EntityType == EHREntityType.TIUNote)
                    {
                        ed.ImageCollection.ForEach(item =>
                            {
                                if (DocumentViewer != null) DocumentViewer.RemoveDocument(item.ImageFilePath);
                                if (MediaViewer != null) MediaViewer.RemoveDocument(item.ImageFilePath);
                            });
                    }
                }
                catch (Exception) { }
            });
        }

        /// <summary>
        /// Hands bookmarks created in the document viewer to the view model.
        /// </summary>
        private void DocumentViewer_BookmarkCreatedEvent(object obj)
        {
            var viewModel = (DocumentViewModel)DataContext;
            viewModel.BookmarkCreated(obj);
        }

        /// <summary>
        /// Finds the single entity holding the clicked file by exact, case-sensitive path and
        /// selects its matching abstract item. It then asks MainViewModel to navigate to that
        /// entity. If two entities or items hold the path, SingleOrDefault throws and the catch
        /// ends the call with no navigation.
        /// </summary>
        private void NavigateEntity(string fileName)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    var viewModel = (DataContext as DocumentViewModel);
                    var item = viewModel.Entities.SingleOrDefault(item1 =>
                        {
                            if ((item1.EntityDescriptor.ImageCollection.Exists(image=>image.ImageFilePath==fileName)))
                                return true;
                            return false;
                        });
                    if (item != null)
                    {
                        var abs = item.AbstractItemCollection.SingleOrDefault(abs1 => 
                            {
                                if ((abs1.SeriesDescriptor.ImageCollection.Exists(image => image.ImageFilePath == fileName)))
                                    return true;
                                return false;
                            });
                        // When no abstract item matches, the previous selection stays and
                        // navigation still happens.
                        if (abs != null)
                            item.SelectedAbstractItem = abs;
                        MainViewModel.This.NavigateEntity(item.EntityDescriptor, false);
                    }
                }
                catch (Exception) { }
            });
       }
    }
}
