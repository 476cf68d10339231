/*
 * Coordinates the main window: it listens for requests to show a patient record, opens each record
 * as an EntityViewModel tab, and keeps two viewer panes, radiology at index 0 and documents at
 * index 1, whose positions the rest of the class relies on. Showing a record runs on the
 * dispatcher thread captured at construction, and showing, navigating and closing keep a single
 * record visible. ActiveDocument never stores a record pane; assigning one routes through
 * NavigateEntity instead. The class also builds the demographics header and raises the alert and
 * window-close events for the view.
 */
#region Using directives

using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Markup;
using VELVOVO.EHRDisplay.Common;
using System.Windows.Threading;
using System.Linq;
using VELVOVO.EHRDisplay.Viewer.Message;
using VELVOVO.Wpf.DragDrop;
#endregion

namespace VELVOVO.EHRDisplay.Viewer.ViewModel
{
    /// <summary>
    /// The data context for MainWindow. Exposes relayed properties of objects in the Model layer.
    /// </summary>
    public class MainViewModel : ViewModelBase, IDropTarget
    {
        private readonly Dispatcher _Dispatcher;

        #region Properties and Fields

        /// <summary>
        /// Created when the type is first used. Its constructor captures that thread's dispatcher
        /// and registers for messages, so the first use of the type decides where marshalled work
        /// runs.
        /// </summary>
        private static MainViewModel _this = new MainViewModel();

        public string PatientDemographicsLine1
        {
            get { return _PatientDemographicsLine1; }
            set
            {
                _PatientDemographicsLine1 = value;
                RaisePropertyChanged("PatientDemographicsLine1");
            }
        }

        public string PatientDemographicsLine2
        {
            get { return _PatientDemographicsLine2; }
            set
            {
                _PatientDemographicsLine2 = value;
                RaisePropertyChanged("PatientDemographicsLine2");
            }
        }

        public string AlertLowMemory
        {
            get { return _AlertLowMemory; }
            set
            {
                _AlertLowMemory = value;
                RaisePropertyChanged("AlertLowMemory");
            }
        }
        public string AlertLowMemoryTooltip
        {
            get { return _AlertLowMemoryTooltip; }
            set
            {
                _AlertLowMemoryTooltip = value;
                RaisePropertyChanged("AlertLowMemoryTooltip");
            }
        }
        #endregion

        #region Private Members

        private string _PatientDemographicsLine1 = "";
        private string _PatientDemographicsLine2 = "";
        private string _AlertLowMemory = "";
        private string _AlertLowMemoryTooltip = "";

        #endregion

        #region display; title caption

        public string Title { 
            get { return _title; }
            set {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private string _title = "GARRALIN Imaging Viewer";

        #endregion display; title caption

        #region Close main Window
        /// <summary>
        /// Raised by Close after the last record is closed and the viewers are cleared.
        /// </summary>
        public event Action CloseEvent;
        #endregion

        #region controls bookmark button from template
        public event Action<Object> BookmarkCreatedEvent;
        #endregion

        #region Construction

        public MainViewModel()
        {
            _Dispatcher = Dispatcher.CurrentDispatcher;
            // Message handlers may run on other threads; OnEntityView marshals itself back to this
            // dispatcher.
            EntityViewMessage.Register(this, (action) => OnEntityView(action));
            _entities = new ObservableCollection<PaneViewModel>();
            _viewers = new ObservableCollection<PaneViewModel>();
        }

        public static MainViewModel This
        {
            get { return _this; }
        }

        /// <summary>
        /// A record that is already open is only navigated to. A new record updates the header,
        /// becomes the only visible tab, is added to the document viewer and has its image sets
        /// sent for loading.
        /// </summary>
        private void OnEntityView(EHREntityDescriptor ed)
        {
            if (!_Dispatcher.CheckAccess())
            {
                // we're not in the dispatcher thread
                _Dispatcher.BeginInvoke((Action)(() => OnEntityView(ed)));
                return;
            }
            //so we must be in the dispatcher thread

            // This is a new study
            FileLogger.Write("Displaying {0}...", ed.DisplayName);
            if (NavigateEntity(ed))
            {
                FileLogger.Write("{0} already displayed.", ed.DisplayName);
                return;
            }

            //// Update the patient demographics header
            if (ed.PatientDescriptor != null)
            {
                this.PatientDemographicsLine1 = ed.PatientDescriptor.PatientName;
                // With ID "123", birth date "2850315" and sex "M" this reads " (123) 15-Mar-1985
                // M". A birth date that cannot be parsed leaves two spaces before the sex.
                this.PatientDemographicsLine2 = String.Format(" ({0}) {1} {2}", ed.PatientDescriptor.PatientID, GetDateString(ed.PatientDescriptor.PatientDOB), ed.PatientDescriptor.PatientSex);
            }

            EntityViewModel newEntity = new EntityViewModel(ed) { IsVisible = true, IsSelected = true };
            // Every existing tab is hidden before the new one is added, so only one record stays
            // visible.
            _entities.ToList().ForEach(item => (item as EntityViewModel).SetVisible(false));
            _entities.Add(newEntity);
            newEntity.SetVisible(true);
            // The viewers are created with the first record and then reused. If Close has cleared
            // them, they are created again here.
            if (_viewers.Count == 0)
            {
                _viewers.Add(new RadiologyViewModel());   //Radiology
                ((RadiologyViewModel)_viewers[0]).ExamLoadFailedEvent += MainViewModel_ExamLoadFailedEvent;
                _viewers.Add(new DocumentViewModel()); //TIU
                ((DocumentViewModel)_viewers[1]).BookmarkCreatedEvent += MainViewModel_BookmarkCreatedEvent;
            }

            ((DocumentViewModel)_viewers[1]).AddEntity(newEntity);

            FileLogger.Write("Ready to load {0}", ed.DisplayName);
            #region Display sends to image viewer
            // Loading is requested asynchronously, so this method returns before any image
            // arrives.
            EntityLoadMessage.SendAsync(newEntity.ImageSetCollection, 2);

            //determine entity types
            int rads = 0, notes = 0;
            foreach (var s in newEntity.ImageSetCollection)
            {
                if (s.SeriesDescriptor.EntityType == EHREntityType.RadiologyReport)
                    rads++;
                if (s.SeriesDescriptor.EntityType == EHREntityType.TIUNote)
                    notes++;
            }
            // A record with only radiology series shows the radiology pane, and one with only
            // notes shows the document pane. A mixed or empty record leaves the active pane
            // unchanged.
            if (rads > 0 && notes == 0)
            {
                this.ActiveDocument = _viewers[0];
            }
            else if (notes > 0 && rads == 0)
            {
                this.ActiveDocument = _viewers[1];
            }
            #endregion
        }

        /// <summary>
        /// Other entity types, or having no viewers yet, leave ActiveDocument as it is.
        /// </summary>
        public void ActivateView(EHREntityType entityType)
        {
            if (_viewers.Count > 0)
            {
                if (entityType == EHREntityType.RadiologyReport)
                {
                    ActiveDocument = _viewers[0];
                }
                else if (_viewers.Count > 1 && entityType == EHREntityType.TIUNote)
                {
                    ActiveDocument = _viewers[1];
                }
            }
        }

        /// <summary>
        /// Returns true when the record is already open. When its selected series maps to an
        /// existing viewer, that viewer is activated.
        /// </summary>
        public bool NavigateEntity(EHREntityDescriptor ed, bool triggerHighlight = true)
        {
            bool navigated = false;
            PaneViewModel pVm = null;
            if (_entities != null)
            {
                // SingleOrDefault throws if two open records share a UID, so UIDs must be unique
                // across open tabs. Every item is cast as an EntityViewModel.
                pVm = _entities.SingleOrDefault(item => (item as EntityViewModel).EntityDescriptor.UID == ed.UID);
                if (pVm != null)
                {
                    navigated = true;
                }
            }
            if (navigated)
            {
                navigated = false;
                if (_viewers != null && _viewers.Count > 0)
                {
                    PaneViewModel pViewer = null;
                    bool twoViewers = _viewers.Count > 1;
                    // The selected series decides which viewer is activated, not the record's own
                    // type.
                    if ((pVm as EntityViewModel).SelectedAbstractItem.SeriesDescriptor.EntityType == EHREntityType.RadiologyReport)
                    {
                        pViewer = _viewers[0];
                    }
                    else if ((pVm as EntityViewModel).SelectedAbstractItem.SeriesDescriptor.EntityType == EHREntityType.TIUNote && twoViewers)
                    {
                        pViewer = _viewers[1];
                    }

                    navigated = pViewer != null;

                    if (navigated)
                    {
                        if (this.ActiveDocument != pViewer)
                        {
                            this.ActiveDocument = pViewer;
                        }
                    }
                    var redundantEntity = false;
                    // Navigating again to the tab already shown counts as redundant: visibility is
                    // left alone and no highlight is triggered.
                    if ((pVm as EntityViewModel).IsVisible && triggerHighlight)
                    {
                        redundantEntity = true;
                        //still look for viewers to activate
                        triggerHighlight = false;
                    }
                    if (!redundantEntity)
                    {
                        // In every other case visibility is reset so the navigated record is the
                        // only visible one.
                        _entities.ToList().ForEach(item => (item as EntityViewModel).SetVisible((item as EntityViewModel)==(pVm as EntityViewModel)));
                    }
                    // A highlight happens only for the document viewer, and only when its matching
                    // entry is not already visible.
                    if (navigated && twoViewers && pViewer is DocumentViewModel && triggerHighlight)
                    {
                        var tiu = (pViewer as DocumentViewModel).Entities.ToList().SingleOrDefault(item => item.EntityDescriptor.UID == ed.UID);
                        if (tiu != null)
                        {
                            if (!tiu.IsVisible)
                            {
                                tiu.Highlight();
                            }
                        }
                    }
                }
            }
            return pVm != null;
        }

        #endregion // Construction

        /// <summary>
        /// Expects seven characters: three digits added to 1700 for the year, then a two-digit
        /// month and day. For example "2850315" gives 1985, 3, 15 and returns "15-Mar-1985", with
        /// the month name taken from the current culture. Any other length, null, non-numeric text
        /// or an impossible date returns an empty string.
        /// </summary>
        internal string GetDateString(string text)
        {
            try
            {
                if (text.Length == 7)
                {
                    var d = new DateTime(1700 + int.Parse(text.Substring(0, 3)), int.Parse(text.Substring(3, 2)), int.Parse(text.Substring(5, 2)));
                    return d.ToString("dd-MMM-yyyy");
                }
            }
            catch (System.FormatException)
            {
            }
            catch (System.Exception)
            {
            }
            return "";
        }

        #region ObservableCollections and Readonly Wrappers

        private ObservableCollection<PaneViewModel> _entities = null;
        private ReadOnlyObservableCollection<PaneViewModel> _readonlyEntities = null;

        /// <summary>
        /// The read-only wrapper is built once over the live collection, so additions and removals
        /// made through _entities show up in bound views.
        /// </summary>
        public ReadOnlyObservableCollection<PaneViewModel> Entities {
            get {
                if (_readonlyEntities == null)
                    _readonlyEntities = new ReadOnlyObservableCollection<PaneViewModel>(_entities);
                return _readonlyEntities;
            }
        }

        private ObservableCollection<PaneViewModel> _viewers = null;
        private ReadOnlyObservableCollection<PaneViewModel> _readonlyViewers = null;

        /// <summary>
        /// The same lazy read-only view as Entities, here over the viewer panes.
        /// </summary>
        public ReadOnlyObservableCollection<PaneViewModel> Viewers {
            get {
                if (_readonlyViewers == null)
                    _readonlyViewers = new ReadOnlyObservableCollection<PaneViewModel>(_viewers);
                return _readonlyViewers;
            }
        }
        #endregion ObservableCollections and Readonly Wrappers

        #region ActiveDocument

        private PaneViewModel _activeDocument = null;
        public PaneViewModel ActiveDocument
        {
            get { return _activeDocument; }
            set
            {
                // A record pane is never stored: assigning one navigates to that record, and the
                // navigation then assigns the matching viewer here. Other panes are stored and
                // announced only when they differ from the current one.
                if (value != null && value is EntityViewModel) // Navigate to Entity
                {
                    NavigateEntity((value as EntityViewModel).EntityDescriptor, true);
                }
                else
                {
                    if (_activeDocument != value)
                    {
                        _activeDocument = value;
                        RaisePropertyChanged("ActiveDocument");
                    }
                }
            }
        }
        #endregion // ActiveDocument

        #region internal Members
        /// <summary>
        /// Closing the last remaining record asks for confirmation first. If accepted, the viewers
        /// are cleared and CloseEvent is raised; declining leaves everything open.
        /// </summary>
        internal void Close(EntityViewModel eVm)
        {
            // 082714: Closing one if more than 1 entities only
            bool closeAll = _entities.Count <= 1;
            if (closeAll)
            {
                // The question names a "Report" for radiology records and a "TIU Note" for every
                // other type.
                var q = string.Format("Closing this {0} will close the Viewer. Do you wish to continue?", eVm.EntityDescriptor.EntityType == EHREntityType.RadiologyReport ? "Report" : "TIU Note");
                var e = MessageBox.Show(q, Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (e != MessageBoxResult.Yes)
                    return;
            }

            // Only note records are removed from the document viewer here.
            if (eVm.EntityDescriptor.EntityType == EHREntityType.TIUNote)
                ((DocumentViewModel)_viewers[1]).RemoveEntity(eVm);
            EntityCloseMessage.SendAsync(eVm.EntityDescriptor);

            if (_entities.Count > 0)
            {
                // Finds the closed record's position by UID, then activates the tab to its left,
                // or the new first tab when the first one was closed. With tabs A, B, C, closing B
                // activates A, and closing A activates B.
                int cnt = 0;
                foreach (EntityViewModel item in _entities)
                {
                    if (item.EntityDescriptor.UID == eVm.EntityDescriptor.UID)
                    {
                        break;
                    }
                    cnt++;
                }
                _entities.RemoveAt(cnt);  
                RaisePropertyChanged("Entities");
                if (_entities.Count > 0)
                {
                    cnt = (cnt == 0) ? 0 : cnt - 1;
                    _entities[cnt].IsActive = true;
                }
            }   
            if (closeAll)
            {
                _viewers.Clear();
                if (CloseEvent != null)
                {
                    CloseEvent();
                }
            }
        }

        /// <summary>
        /// Unlike Close, this sends the close message synchronously, then drops the record from the
        /// document viewer. Any exception is swallowed, such as indexing _viewers before the
        /// viewers exist.
        /// </summary>
        internal void ClearGeneral(EntityViewModel Entity)
        {
            try
            {
                EntityCloseMessage.Send(Entity.EntityDescriptor);
                ((DocumentViewModel)_viewers[1]).RemoveEntity(Entity);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only broadcasts the close message synchronously; exceptions are swallowed.
        /// </summary>
        internal void ClearRadiology(EntityViewModel Entity)
        {
            try
            {
                EntityCloseMessage.Send(Entity.EntityDescriptor);
            }
            catch (Exception)
            {
            }
        }

        #endregion // internal Members

        #region IDropTarget Members

        /// <summary>
        /// Accepts only list items dragged over the radiology viewer, and shows a highlight with a
        /// move effect. Anything else leaves dropInfo unchanged.
        /// </summary>
        void IDropTarget.DragOver(DropInfo dropInfo)
        {
            if (dropInfo.Data is AbstractItemViewModel && dropInfo.TargetItem is RadiologyViewModel)
            {
                // target accepts drag
                dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
                dropInfo.Effects = DragDropEffects.Move;
            }
        }

        void IDropTarget.Drop(DropInfo dropInfo)
        {
            var viewer = (RadiologyViewModel)dropInfo.TargetItem;
            var vm = (AbstractItemViewModel)dropInfo.Data;
        }

        #endregion

        /// <summary>
        /// Reached through RadiologyViewModel.ExamFailed. The exam number is ignored, and only the
        /// alert text and its tooltip are set.
        /// </summary>
        private void MainViewModel_ExamLoadFailedEvent(int obj)
        {
            AlertLowMemory = "Low Virtual Memory";
            RaisePropertyChanged("AlertLowMemory");
            AlertLowMemoryTooltip = "Image loading has been paused: not enough memory to load all images at once.";
            RaisePropertyChanged("AlertLowMemoryTooltip");
        }

        /// <summary>
        /// Passes the document viewer's bookmark on to the view; with no subscribers it is dropped.
        /// </summary>
        private void MainViewModel_BookmarkCreatedEvent(object obj)
        {
            if (BookmarkCreatedEvent != null)
            {
                BookmarkCreatedEvent(obj);
            }
        }

    }
}
