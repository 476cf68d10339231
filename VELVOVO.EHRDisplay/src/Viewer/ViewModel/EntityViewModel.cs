/*
 * Represents one opened patient record as a tab pane. The constructor builds one list item and one
 * image set per series, labels the record as images or videos, and subscribes to each image set's
 * load progress. Progress events can arrive on any thread, so they are marshalled to the
 * dispatcher captured at construction before they update the matching list item. Selecting or
 * highlighting an item broadcasts messages about the chosen series, closing is handed to the
 * shared main view model, and dragging an item hands out its entity and series IDs as text.
 */
#region Using directives
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.RadCore.Net;
using VELVOVO.EHRDisplay.Viewer.Message;
using VELVOVO.Wpf.DragDrop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
#endregion

namespace VELVOVO.EHRDisplay.Viewer.ViewModel
{
    internal class EntityViewModel : PaneViewModel, IDragSource
    {
        /// <summary>
        /// Captured from the thread that runs the constructor, so an instance must be created on
        /// the UI thread for progress updates to land there.
        /// </summary>
        private readonly Dispatcher _Dispatcher;
        #region Private fields

        private ObservableCollection<AbstractItemViewModel> _AbstractItemCollection = null;
        private AbstractItemViewModel _SelectedAbstractItem = null;
        private List<ImageSet> _ImageSetCollection = null;
        private EHREntityDescriptor _EntityDescriptor = null;
        private string _Details = null;
        private RelayCommand _CloseCommand = null;
        private bool _IsVisible = false;
        private RelayCommand _HighlightDefaultCommand = null;

        #endregion // Private fields

        #region Public Properties

        public ObservableCollection<AbstractItemViewModel> AbstractItemCollection
        {
            get { return _AbstractItemCollection; }
            set
            {
                _AbstractItemCollection = value;
                RaisePropertyChanged("AbstractItemCollection");
            }
        }

        public List<ImageSet> ImageSetCollection
        {
            get { return _ImageSetCollection; }
            private set { _ImageSetCollection = value; }
        }

        public EHREntityDescriptor EntityDescriptor
        {
            get { return _EntityDescriptor; }
            set { _EntityDescriptor = value; }
        }

        public string Details
        {
            get { return _Details; }
            set { _Details = value; }
        }

        #endregion // Public Properties

        #region Constructors
        public EntityViewModel(EHREntityDescriptor Entity) : base()
        {
            _Dispatcher = Dispatcher.CurrentDispatcher;
            this.AbstractItemCollection = new ObservableCollection<AbstractItemViewModel>();
            this.ImageSetCollection = new List<ImageSet>();

            this.Title = Entity.DisplayName;
            this.EntityDescriptor = Entity;
            this.CloseCommand = new RelayCommand(() => this.OnClose(), () => this.CanClose());
            this.HighlightDefaultCommand = new RelayCommand(() => this.OnHighlightDefault(null), () => this.CanHighlightDefault());

            #region Determine whether image collection is image(s) or video
            // Only the first image's file extension decides the label: "scan.WMV" lowers to ".wmv"
            // and gives "Videos". An empty image collection throws on index 0; that exception is
            // swallowed, so the label stays "Images".
            bool imageCollection = true;
            try
            {
                List<string> videoExtensions = new List<string>() { ".asf", ".asx", ".avi", ".wav", ".wma", ".wax", ".wm", ".wmv", ".wvx" };
                string ext = Path.GetExtension(Entity.ImageCollection[0].ImageFilePath);
                ext = ext.ToLower();
                if (videoExtensions.Contains(ext))
                {
                    imageCollection = false;
                }
            }
            catch (System.Exception)
            {
            }
            #endregion Determine whether image collection is image(s) or video

            // Items and image sets are built in the same series order, but progress is later
            // matched to items by series ID, not by position.
            foreach (SeriesDescriptor series in Entity.SeriesCollection)
            {
                this.AbstractItemCollection.Add(new AbstractItemViewModel(Entity, series));
                ImageSet imageSet = new ImageSet(Entity, series);
                this.ImageSetCollection.Add(imageSet);
                imageSet.LoadProgressChanged += imageSet_LoadProgressChanged;
            }
            // With 3 video files this yields "Videos: 3".
            this.Details = String.Format("{0}: {1}", imageCollection == true ? "Images" : "Videos", Entity.ImageCollection.Count());
        }

        /// <summary>
        /// When raised off the UI thread, this reposts itself through BeginInvoke, so the item
        /// update always runs on the dispatcher thread. An image set with no matching item is
        /// ignored.
        /// </summary>
        private void imageSet_LoadProgressChanged(ImageSet obj)
        {
            if (!_Dispatcher.CheckAccess())
            {
                // we're not in the dispatcher thread
                _Dispatcher.BeginInvoke((Action)(() => imageSet_LoadProgressChanged(obj)));
                return;
            }
            //so we must be in the dispatcher thread
            var item = AbstractItemCollection.Where(p => p.SeriesId == obj.Id).FirstOrDefault();
            if (item != null)
            {
                item.LoadProgress = obj.LoadProgress;
                Debug.WriteLine("ImageSet {0} : LoadProgress {1}%", item.SeriesId, item.LoadProgress);
            }
        }
        #endregion // Constructors

        #region CloseCommand
        public RelayCommand CloseCommand
        {
            get { return _CloseCommand; }
            private set { _CloseCommand = value; }
        }

        public bool IsVisible
        {
            get { return _IsVisible; }
            set { _IsVisible = value; }
        }

        private bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Goes through the shared MainViewModel instance, which may ask for confirmation, and
        /// declining there cancels the close.
        /// </summary>
        private void OnClose()
        {
            MainViewModel.This.Close(this);
        }
        #endregion // CloseCommand

        #region HighlightDefaultCommand
        public RelayCommand HighlightDefaultCommand
        {
            get { return _HighlightDefaultCommand; }
            private set { _HighlightDefaultCommand = value; }
        }

        private bool CanHighlightDefault()
        {
            return true;
        }

        /// <summary>
        /// An empty collection sends nothing. A null vm falls back to the first item, so Highlight
        /// with no selection highlights the first series.
        /// </summary>
        private void OnHighlightDefault(AbstractItemViewModel vm = null)
        {
            // Send the current selection if no param vm is provided
            // else we will select the provided vm first and then use it to highlight.
            if (AbstractItemCollection.Count > 0)
            {
                if (vm == null)
                    vm = AbstractItemCollection.First();
                EntityDisplayMessage.SendAsync(EntityDescriptor, vm.SeriesDescriptor);
            }
        }
        #endregion // HighlightDefaultCommand

        #region IDragSource Members

        void IDragSource.StartDrag(DragInfo dragInfo)
        {
            // Sources other than AbstractItemViewModel return here and leave dragInfo as it was.
            var vm = dragInfo.SourceItem as AbstractItemViewModel;
            if (vm == null)
                return;

            // For entity 12 and series "S1" the payload is "12,S1". The string is never null, so
            // Copy and Move are both offered.
            dragInfo.Data = string.Format("{0},{1}", vm.EntityId, vm.SeriesId); // data = entityId(as int), seriesUID/exam
            dragInfo.Effects = (dragInfo.Data != null) ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
            return;
        }

        #endregion

        public AbstractItemViewModel SelectedAbstractItem
        {
            get { return _SelectedAbstractItem; }
            // The change is raised before the broadcast, and setting null clears the selection
            // without sending any message.
            set
            {
                _SelectedAbstractItem = value;
                RaisePropertyChanged("SelectedAbstractItem");
                if(_SelectedAbstractItem!=null)
                {
                    AbstractSelectMessage.SendAsync(_SelectedAbstractItem.SeriesDescriptor);
                }
            }
        }
        public bool HasNotes // For TIU
        {
            get
            {
                return (true);
            }
        }

        /// <summary>
        /// Keeps IsActive, IsVisible and IsSelected in step; MainViewModel relies on this to leave
        /// only one record visible.
        /// </summary>
        public void SetVisible(bool visible)
        {
            this.IsActive = visible;
            this.IsVisible = visible;
            this.IsSelected = visible;
        }
        public void Highlight()
        {
            OnHighlightDefault(SelectedAbstractItem);
        }
    }
}
