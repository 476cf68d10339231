/*
 * Wraps a RadCoreLib imageset so callers can tag it with series data and a display name. Its id,
 * exam id and load state pass straight through to the wrapped object. LoadProgressEvent only
 * carries an entity id, an image-set id and a progress value.
 */
using System;
using VELVOVO.EHRDisplay.Common;
using RadCoreLib;
using Settings = VELVOVO.EHRDisplay.Common.Settings;

namespace VELVOVO.EHRDisplay.RadCore.Net
{
    public class LoadProgressEvent
    {
        public int EntityId { get; set; }

        public int ImageSetId { get; set; }

        public double LoadProgress { get; set; }
    }

    public class ImageSet
    {
        /// <summary>
        /// Builds the engine image set for one series of an entity: its Id is the series' Id, its
        /// exam id the entity's Id, and it holds the series' image files in order.
        /// </summary>
        public ImageSet(EHREntityDescriptor Entity, SeriesDescriptor Series)
        {
            InternalObject = new imagesetClass();
            InternalObject.LoadProgressChanged += InternalObject_LoadProgressChanged;
            Id = Series.Id;
            EntityId = Entity.Id;
            SeriesDescriptor = Series;
            EntityDisplayName = Entity.DisplayName;
            if (Series.ImageCollection != null)
            {
                foreach (ImageDescriptor image in Series.ImageCollection)
                {
                    InternalObject.AddImage(image.ImageFilePath);
                }
            }
        }

        public event Action<ImageSet> LoadProgressChanged;

        private void InternalObject_LoadProgressChanged()
        {
            // Nothing is raised when there are no subscribers. The image set itself is passed so
            // handlers can read its LoadProgress.
            if (LoadProgressChanged != null)
            {
                LoadProgressChanged(this);
            }            
        }

        public SeriesDescriptor SeriesDescriptor { get; set; }

        public string EntityDisplayName { get; set; }

        public int Id 
        {
            get { return InternalObject.Id; }
            set { InternalObject.Id = value; }
        }

        public int EntityId
        {
            get { return InternalObject.examId; }
            set { InternalObject.examId = value; }
        }

        public double LoadProgress
        {
            get { return InternalObject.LoadProgress; }
        }

        public bool IsReady
        {
            get { return InternalObject.IsReady; }
        }

        internal imageset InternalObject;
    }
}
