/*
 * Backs the notes pane. It keeps the entities that have IHE series, an image set for each such
 * series, and a set of file paths already loaded for display. Adding an entity fills the entity
 * list and the image sets. Removing an entity takes out the image sets for the same series, its
 * list entry and the loaded marks of its images, so AddEntity and RemoveEntity are meant to be
 * called as a pair for the same entity.
 */
using VELVOVO.EHRDisplay.RadCore.Net;
using System;
using VELVOVO.EHRDisplay.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;

namespace VELVOVO.EHRDisplay.Viewer.ViewModel
{
    class DocumentViewModel : PaneViewModel
    {
        #region Fields

        private ObservableCollection<EntityViewModel> _Entities = null;

        #endregion
        #region Properties

        public object DocumentViewer
        {
            get;
            set;
        }

        public bool SetLayout
        {
            get;
            set;
        }

        public List<ImageSet> ImageSetCollection
        {
            get;
            private set;
        }

        /// <summary>
        /// Used as a set of file paths: SetLoadedState never adds a duplicate, and IsLoaded checks
        /// whether a path is a member.
        /// </summary>
        private List<string> LoadedDocumentList
        {
            get;
            set;
        }

        public ObservableCollection<EntityViewModel> Entities
        {
            get { return _Entities; }
            set
            {
                _Entities = value;
                RaisePropertyChanged("Entities");
            }
        }

        public string SelectedFilePath
        {
            get;
            set;
        }

        #endregion

        #region Events

        public event Action<object> BookmarkCreatedEvent;

        #endregion

        #region Constructors

        public DocumentViewModel()
        {
            Title = "Notes";
            ContentId = Title;

            SetLayout = true;

            ImageSetCollection = new List<ImageSet>();
            LoadedDocumentList = new List<string>();

            Entities = new ObservableCollection<EntityViewModel>();
        }

        #endregion

        #region Methods

        public void AddEntity(EntityViewModel entity)
        {
            // An entity is listed only if at least one of its series is IHE. The list gets a new
            // EntityViewModel built from the descriptor rather than the instance passed in, so
            // removal later matches by title instead of by reference.
            bool showEntityHistory = entity.EntityDescriptor.SeriesCollection.FirstOrDefault(x => x.EntityType == EHREntityType.TIUNote) != null ? true : false;
            if (showEntityHistory)
            {
                Entities.Add(new EntityViewModel(entity.EntityDescriptor));
            }
            foreach (SeriesDescriptor series in entity.EntityDescriptor.SeriesCollection)
            {
                if (series.EntityType == EHREntityType.TIUNote)
                {
                    ImageSet imageSet = new ImageSet(entity.EntityDescriptor, series);
                    ImageSetCollection.Add(imageSet);
                }
            }
        }

        public void RemoveEntity(EntityViewModel entity)
        {
            foreach (SeriesDescriptor series in entity.EntityDescriptor.SeriesCollection)
            {
                if (series.EntityType == EHREntityType.TIUNote)
                {
                    // Image sets are matched by SeriesDescriptor equality, so every set for that
                    // series is dropped, including duplicates.
                    ImageSetCollection.RemoveAll(x => x.SeriesDescriptor.Equals(series));
                }
            }

            if (Entities.Count > 0)
            {
                int index = 0;
                // Finds the first entry with an equal title. If none matches, index ends up equal
                // to Count and nothing is removed.
                foreach (EntityViewModel item in Entities)
                {
                    if (item.Title == entity.Title)
                    {
                        break;
                    }
                    index += 1;
                }
                if (index < Entities.Count)
                {
                    Entities.RemoveAt(index);
                }
            }

            // Each image path of the entity's IHE series is unmarked, so IsLoaded returns false
            // for it afterwards.
            foreach (SeriesDescriptor series in entity.EntityDescriptor.SeriesCollection)
            {
                if (series.EntityType == EHREntityType.TIUNote)
                {
                    foreach (ImageDescriptor image in series.ImageCollection)
                    {
                        SetLoadedState(image.ImageFilePath, false);
                    }
                }
            }
        }

        public bool IsLoaded(string filePath)
        {
            return LoadedDocumentList.Contains(filePath);
        }

        public void SetLoadedState(string filePath, bool loaded)
        {
            // Marking a path twice still leaves one entry. Unmarking a path that is absent does
            // nothing, because List.Remove just returns false.
            if (loaded)
            {
                if (!LoadedDocumentList.Contains(filePath))
                {
                    LoadedDocumentList.Add(filePath);
                }
            }
            else
            {
                LoadedDocumentList.Remove(filePath);
            }
        }

        /// <summary>
        /// Raises BookmarkCreatedEvent with the given object only when a handler is attached, so
        /// calling it with no subscribers has no effect.
        /// </summary>
        public void BookmarkCreated(object obj)
        {
            if (BookmarkCreatedEvent != null)
            {
                BookmarkCreatedEvent(obj);
            }
        }

        #endregion
    }
}
