/*
 * Splits an entity's images into SeriesDescriptor objects and hands each one to SeriesCreatedEvent
 * listeners. Images ending in .dcm, .tga or .big that are not encapsulated PDFs are grouped by
 * SeriesNumber, and the first image of each group has its header text file scanned for series
 * description, modality and accession number; every other image becomes a one-image series.
 * ProcessEntity runs either on a BackgroundWorker started by LoadExamAsync, which CancelLoadAsync
 * stops and waits for through an AutoResetEvent, or under a CancellationToken. LoadExam instead
 * replays an already built SeriesCollection through ReplaySeries. ImageServer.Instance is
 * connected once per run, with the first header path, and disconnected after grouping or on
 * cancellation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dicom;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.Common
{
    /// <summary>
    /// When a load is started through LoadExamAsync or LoadExam, listeners run on a worker or task
    /// thread, not on the caller's thread.
    /// </summary>
    public class AbstractLoader
    {
        /// <summary>
        /// Replaced with a configured worker by the constructor and by each LoadExamAsync call, so
        /// CancelLoadAsync only ever sees the latest run.
        /// </summary>
        private BackgroundWorker AsyncWorker = new BackgroundWorker();
        /// <summary>
        /// Starts unsignalled and is signalled by RunWorkerCompleted; CancelLoadAsync blocks on it
        /// so that a new run starts only after the previous one has finished.
        /// </summary>
        private AutoResetEvent _ResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Raised once per series built or replayed; radiology series are raised together after all
        /// groups are built, and other series one at a time as they are created.
        /// </summary>
        public event Action<SeriesDescriptor> SeriesCreatedEvent;

        public AbstractLoader()
        {
            AsyncWorker = CreateWorker();
        }

        /// <summary>
        /// Every worker gets the same DoWork and completion handlers. Without
        /// WorkerSupportsCancellation, CancelAsync would throw InvalidOperationException.
        /// </summary>
        private BackgroundWorker CreateWorker()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(AsyncWorker_RunWorkerCompleted);
            worker.DoWork += new DoWorkEventHandler(AsyncWorker_DoWork);

            return worker;
        }

        #region Partitioned Image Loaders

        /// <summary>
        /// Rebuilds Entity.SeriesCollection from Entity.ImageCollection. A null worker means
        /// cancellation is never checked. On cancellation it returns early, leaving the series
        /// built so far in the collection and raising no events for radiology series.
        /// </summary>
        public void ProcessEntity(EHREntityDescriptor Entity, BackgroundWorker worker)
        {
            // The existing list is emptied in place, so anyone holding the same list sees it
            // cleared; a null collection is created later, and only when a series is added.
            if (Entity.SeriesCollection != null)
            {
                Entity.SeriesCollection.Clear();
            }

            // An entity with no images ends with an empty or null SeriesCollection and raises no
            // events.
            if (Entity.ImageCollection == null || Entity.ImageCollection.Count == 0)
            {
                return;
            }

            // Only the first radiology image processed across all groups triggers
            // ImageServer.Instance.Connect.
            bool isFirst = true;

            // IsRadiologyImage runs twice per image, once for each filter, so each .dcm file is
            // opened twice.
            List<ImageDescriptor> RadImages = Entity.ImageCollection.Where(image => IsRadiologyImage(image)).ToList();
            List<ImageDescriptor> NotRadImages = Entity.ImageCollection.Where(image => !IsRadiologyImage(image)).ToList();

            // group the image into series
            if (RadImages != null && RadImages.Count > 0)
            {
                // Groups keep the order in which each SeriesNumber first appears in
                // ImageCollection; for example, series numbers 2, 1, 2 give series 2 first and
                // then series 1.
                var imgroup = RadImages.GroupBy(image => image.SeriesNumber);

                // This check comes before Connect has been called, so returning here needs no
                // Disconnect.
                if (worker != null && worker.CancellationPending)
                {
                    return;
                }

                foreach (var images in imgroup)
                {
                    SeriesDescriptor series = new SeriesDescriptor();
                    series.EntityType = EHREntityType.RadiologyReport;
                    List<ImageDescriptor> lstImages = new List<ImageDescriptor>();
                    foreach (var image in images)
                    {
                        // Disconnect is called here because the return skips the Disconnect that
                        // follows all the groups.
                        if (worker != null && worker.CancellationPending)
                        {
                            ImageServer.Instance.Disconnect();
                            return;
                        }

                        // SeriesDescription is set below on every path, from the header or from
                        // the fallback, so the header file is read only for the first image of
                        // each group.
                        if (series.SeriesDescription == null)
                        {
                            try
                            {
                                int index = 0;
                                string line = null;
                                string accno = string.Empty;
                                bool foundSeriesDescription = false;
                                bool foundModality = false;
                                bool foundAccesNumber = false;

                                // If Connect throws, isFirst stays true and the exception is
                                // swallowed below, so the first image of the next group tries to
                                // connect again.
                                if (isFirst)
                                {
                                    ImageServer.Instance.Connect(image.TextFilePath);
                                    isFirst = false;
                                }

                                // A marker may sit anywhere in a line, and the value is the rest
                                // of that line; for example, "0008,0060|Modality^CS|1,1|CT" sets
                                // Modality to CT. Only the first match of each marker counts.
                                using (var fileStream = new StreamReader(image.TextFilePath))
                                {
                                    while ((line = fileStream.ReadLine()) != null)
                                    {
                                        if (!foundSeriesDescription)
                                        {
                                            index = line.IndexOf("0008,103E|Series Description^LO|1,1|");
                                            if (index != -1)
                                            {
                                                series.SeriesDescription = line.Substring(index + "0008,103E|Series Description^LO|1,1|".Length);
                                                foundSeriesDescription = true;
                                                // The continue skips the completion check, so
                                                // reading stops on the line after the last of the
                                                // three fields is found, and a file lacking any of
                                                // them is read to the end.
                                                continue;
                                            }
                                        }

                                        if (!foundModality)
                                        {
                                            index = line.IndexOf("0008,0060|Modality^CS|1,1|");
                                            if (index != -1)
                                            {
                                                series.Modality = line.Substring(index + "0008,0060|Modality^CS|1,1|".Length);
                                                foundModality = true;
                                                continue;
                                            }
                                        }

                                        if (!foundAccesNumber)
                                        {
                                            index = line.IndexOf("0008,0050|Accession Number^SH|1,1|");
                                            if (index != -1)
                                            {
                                                accno = line.Substring(index + "0008,0050|Accession Number^SH|1,1|".Length);
                                                foundAccesNumber = true;
                                                continue;
                                            }
                                        }

                                        if (foundSeriesDescription && foundModality && foundAccesNumber)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // The caption is built once per group; for example, accession
                                // A123, series 2 and description CHEST give "A123 S:2; ; CHEST". A
                                // missing accession number leaves nothing before " S:".
                                if (string.IsNullOrEmpty(series.Caption))
                                {
                                    series.Caption = string.Format("{0} S:{1}; ; {2}",
                                        accno,
                                        image.SeriesNumber,
                                        series.SeriesDescription == null ? string.Empty : series.SeriesDescription);
                                }
                            }
                            catch (Exception)
                            {
                            }

                            // Any failure while connecting or reading the header is ignored; the
                            // group still gets a fallback description such as "Series 4", though
                            // its Caption and Modality may stay unset.
                            if (series.SeriesDescription == null)
                            {
                                series.SeriesDescription = string.Format("Series {0}", image.SeriesNumber);
                            }
                        }

                        lstImages.Add(image);
                    }

                    // Images in a series are ordered by ImageNumber whatever their order in
                    // ImageCollection; OrderBy is stable, so images with equal numbers keep their
                    // input order.
                    series.ImageCollection = lstImages.OrderBy(x => x.ImageNumber).ToList();

                    if (Entity.SeriesCollection == null)
                    {
                        Entity.SeriesCollection = new List<SeriesDescriptor>();
                    }

                    Entity.SeriesCollection.Add(series);
                }

                // Disconnects once all groups are built, before any listener is notified.
                ImageServer.Instance.Disconnect();

                // At this point the collection holds only radiology series and is not null, since
                // at least one group was added.
                foreach (var series in Entity.SeriesCollection)
                {
                    if (SeriesCreatedEvent != null)
                    {
                        SeriesCreatedEvent(series);
                    }
                }
            }
            
            // Each non-radiology image, such as an encapsulated PDF or a file with another
            // extension, becomes its own TIUNote series titled by the image's Title and is
            // announced at once. This loop has no cancellation check.
            if (NotRadImages != null && NotRadImages.Count > 0)
            {
                foreach (var image in NotRadImages)
                {
                    SeriesDescriptor series = new SeriesDescriptor();
                    series.SeriesDescription = image.Title;
                    series.EntityType = EHREntityType.TIUNote;
                    series.ImageCollection = new List<ImageDescriptor>();
                    series.ImageCollection.Add(image);

                    if (Entity.SeriesCollection == null)
                    {
                        Entity.SeriesCollection = new List<SeriesDescriptor>();
                    }

                    Entity.SeriesCollection.Add(series);
                    if(SeriesCreatedEvent != null)
                    {
                        SeriesCreatedEvent(series);
                    }
                }
            }
        }

        /// <summary>
        /// Groups images the same way as the BackgroundWorker overload, but on cancellation it logs
        /// and throws OperationCanceledException instead of returning. It also checks for
        /// cancellation while raising events and building single-image series, and an entity typed
        /// RadiologyReport whose images are all non-radiology is retyped TIUNote.
        /// </summary>
        public void ProcessEntity(EHREntityDescriptor ed, CancellationToken cancelToken)
        {
            if (ed.SeriesCollection != null)
            {
                ed.SeriesCollection.Clear();
            }

            if (ed.ImageCollection == null || ed.ImageCollection.Count == 0)
            {
                return;
            }

            bool isFirst = true;

            List<ImageDescriptor> RadImages = ed.ImageCollection.Where(image => IsRadiologyImage(image)).ToList();
            List<ImageDescriptor> NotRadImages = ed.ImageCollection.Where(image => !IsRadiologyImage(image)).ToList();

            // group the image into series
            if (RadImages != null && RadImages.Count > 0)
            {
                var imgroup = RadImages.GroupBy(image => image.SeriesNumber);

                if (cancelToken.IsCancellationRequested)
                {
                    Logger.Write("Cancelled loading abstracts for {0}", ed.DisplayName);
                    cancelToken.ThrowIfCancellationRequested();
                }

                foreach (var images in imgroup)
                {
                    SeriesDescriptor series = new SeriesDescriptor();
                    series.EntityType = EHREntityType.RadiologyReport;
                    List<ImageDescriptor> lstImages = new List<ImageDescriptor>();
                    foreach (var image in images)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            Logger.Write("Cancelled loading abstracts for {0}", ed.DisplayName);
                            // Disconnect has to come before the throw, because the exception skips
                            // the Disconnect that follows the group loop.
                            ImageServer.Instance.Disconnect();
                            cancelToken.ThrowIfCancellationRequested();
                        }

                        if (series.SeriesDescription == null)
                        {
                            try
                            {
                                int index = 0;
                                string line = null;
                                string accno = string.Empty;
                                bool foundSeriesDescription = false;
                                bool foundModality = false;
                                bool foundAccesNumber = false;

                                if (isFirst)
                                {
                                    ImageServer.Instance.Connect(image.TextFilePath);
                                    isFirst = false;
                                }

                                using (var fileStream = new StreamReader(image.TextFilePath))
                                {
                                    while ((line = fileStream.ReadLine()) != null)
                                    {
                                        if (!foundSeriesDescription)
                                        {
                                            index = line.IndexOf("0008,103E|Series Description^LO|1,1|"); 
                                            if (index != -1)
                                            {
                                                series.SeriesDescription = line.Substring(index + "0008,103E|Series Description^LO|1,1|".Length);
                                                foundSeriesDescription = true;
                                                continue;
                                            }
                                        }

                                        if (!foundModality)
                                        {
                                            index = line.IndexOf("0008,0060|Modality^CS|1,1|"); 
                                            if (index != -1)
                                            {
                                                series.Modality = line.Substring(index + "0008,0060|Modality^CS|1,1|".Length);
                                                foundModality = true;
                                                continue;
                                            }
                                        }

                                        if (!foundAccesNumber)
                                        {
                                            index = line.IndexOf("0008,0050|Accession Number^SH|1,1|");
                                            if (index != -1)
                                            {
                                                accno = line.Substring(index + "0008,0050|Accession Number^SH|1,1|".Length);
                                                foundAccesNumber = true;
                                                continue;
                                            }
                                        }

                                        if (foundSeriesDescription && foundModality && foundAccesNumber)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (string.IsNullOrEmpty(series.Caption))
                                {
                                    series.Caption = string.Format("{0} S:{1}; ; {2}",
                                        accno,
                                        image.SeriesNumber,
                                        series.SeriesDescription == null ? string.Empty : series.SeriesDescription);
                                }
                            }
                            catch (Exception)
                            {
                            }

                            if (series.SeriesDescription == null)
                            {
                                series.SeriesDescription = string.Format("Series {0}", image.SeriesNumber);
                            }
                        }

                        lstImages.Add(image);
                    }

                    series.ImageCollection = lstImages.OrderBy(x => x.ImageNumber).ToList();

                    if (ed.SeriesCollection == null)
                    {
                        ed.SeriesCollection = new List<SeriesDescriptor>();
                    }

                    ed.SeriesCollection.Add(series);
                }

                ImageServer.Instance.Disconnect();

                foreach (var series in ed.SeriesCollection)
                {
                    // Cancelling between notifications leaves the remaining series in
                    // ed.SeriesCollection, but they are never announced.
                    if (cancelToken.IsCancellationRequested)
                    {
                        Logger.Write("Cancelled loading abstracts for {0}", ed.DisplayName);
                        cancelToken.ThrowIfCancellationRequested();
                    }

                    if (SeriesCreatedEvent != null)
                    {
                        SeriesCreatedEvent(series);
                    }
                }
            }

            if (NotRadImages != null && NotRadImages.Count > 0)
            {
                // Retyping happens only when there is no radiology image at all; for example, an
                // entity whose only file is a PDF wrapped in DICOM becomes TIUNote.
                if (RadImages.Count == 0 && ed.EntityType == EHREntityType.RadiologyReport)
                {
                    ed.EntityType = EHREntityType.TIUNote;                    
                }

                foreach (var image in NotRadImages)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        Logger.Write("Cancelled loading abstracts for {0}", ed.DisplayName);
                        cancelToken.ThrowIfCancellationRequested();
                    }

                    SeriesDescriptor series = new SeriesDescriptor();
                    series.SeriesDescription = image.Title;
                    series.EntityType = EHREntityType.TIUNote;
                    series.ImageCollection = new List<ImageDescriptor>();
                    series.ImageCollection.Add(image);

                    if (ed.SeriesCollection == null)
                    {
                        ed.SeriesCollection = new List<SeriesDescriptor>();
                    }

                    ed.SeriesCollection.Add(series);
                    if (SeriesCreatedEvent != null)
                    {
                        SeriesCreatedEvent(series);
                    }
                }
            }
        }

        /// <summary>
        /// Builds nothing new. It announces each series already in ed.SeriesCollection, first
        /// filling in the description and caption from the header for any series whose
        /// SeriesDescription is empty. When the collection is null or no listener is attached,
        /// nothing happens, so descriptions are not filled in either.
        /// </summary>
        public void ReplaySeries(EHREntityDescriptor ed, CancellationToken cancelToken)
        {
            if (ed.SeriesCollection == null)
            {
                return;
            }

            if (SeriesCreatedEvent == null)
            {
                return;
            }

            foreach (SeriesDescriptor series in ed.SeriesCollection)
            {
                if (cancelToken.IsCancellationRequested)
                {
                    Logger.Write("Cancelled loading abstracts for {0}", ed.DisplayName);
                    cancelToken.ThrowIfCancellationRequested();
                }

                if (string.IsNullOrEmpty(series.SeriesDescription))
                {
                    UpdateSeries(series);
                }

                // Raised even when UpdateSeries could not read the header, in which case the
                // series keeps its empty description.
                SeriesCreatedEvent(series);
            }
        }

        /// <summary>
        /// Reads the header of the series' first image by splitting each line on the pipe character
        /// and matching the first part against a tag; only SeriesDescription and Caption change,
        /// and modality is not read. Any exception, including a null or empty ImageCollection,
        /// leaves the series unchanged.
        /// </summary>
        private void UpdateSeries(SeriesDescriptor series)
        {
            try
            {
                string line = null;
                string accno = null;
                string SeriesDescription = null;

                ImageDescriptor image = series.ImageCollection.FirstOrDefault();

                using (var fileStream = new StreamReader(image.TextFilePath))
                {
                    while ((line = fileStream.ReadLine()) != null)
                    {
                        // For example, "0008,103E|Series Description^LO|1,1|CHEST" splits into
                        // four parts and gives CHEST; lines with fewer than three parts are
                        // ignored.
                        string[] data = line.Split('|');

                        if (data.Length > 2)
                        {
                            switch (data[0])
                            {
                                case "0008,103E": //Series Description
                                    {
                                        // The value is taken only when the line has exactly four
                                        // parts; three parts, or a value that itself contains a
                                        // pipe, yields an empty string.
                                        SeriesDescription = data.Length == 4 ? SeriesDescription = data[3] : string.Empty;
                                        
                                        // Descriptions containing <unknown> in any letter case are
                                        // cleared, so the "Series N" fallback is used.
                                        if(SeriesDescription.ToLower().Contains("<unknown>"))
                                        {
                                            SeriesDescription = string.Empty;
                                        }
                                    }
                                    break;

                                case "0008,0050": //Accession Number
                                    {
                                        accno = data.Length == 4 ? accno = data[3] : string.Empty;
                                    }
                                    break;

                                default:
                                    {
                                    }
                                    break;
                            }
                        }

                        // An empty string counts as found, so scanning stops as soon as both tags
                        // have appeared, even with blank values.
                        if (SeriesDescription != null && accno != null)
                        {
                            break; //we're done now
                        }
                    }
                }

                // An empty description falls back to "Series N". The caption uses the raw header
                // value and a single separator, for example "A123 S:2; CHEST", or "A123 S:2; "
                // when the description was blank; a missing accession number formats as empty.
                series.SeriesDescription = !string.IsNullOrEmpty(SeriesDescription) ? SeriesDescription : string.Format("Series {0}", image.SeriesNumber);
                series.Caption = string.Format("{0} S:{1}; {2}",
                       accno,
                       image.SeriesNumber,
                       SeriesDescription);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Async Processing

        /// <summary>
        /// Passed as the DoWork argument so that the worker thread receives both the loader and the
        /// entity to process.
        /// </summary>
        internal class Job
        {
            public AbstractLoader AbstractLoader { get; set; }

            public EHREntityDescriptor Entity { get; set; }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Setting e.Cancel makes the completed event report the run
        /// as cancelled; the second check catches a cancel requested while ProcessEntity was
        /// running, since ProcessEntity itself just returns.
        /// </summary>
        private void AsyncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Job job = e.Argument as Job;
            
            if (worker.CancellationPending)
            {
                Logger.Write("Cancelled loading abstracts for {0}", job.Entity.DisplayName);
                e.Cancel = true;
                return;
            }

            job.AbstractLoader.ProcessEntity(job.Entity, worker);

            if (worker.CancellationPending)
            {
                Logger.Write("Cancelled loading abstracts for {0}", job.Entity.DisplayName);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fires for both normal and cancelled runs, releasing any CancelLoadAsync caller waiting
        /// on _ResetEvent.
        /// </summary>
        private void AsyncWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _ResetEvent.Set();
        }

        private void AsyncWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {          
        }

        /// <summary>
        /// Does nothing when no run is active. Otherwise it requests cancellation and blocks the
        /// caller until RunWorkerCompleted signals that ProcessEntity has stopped. The signal of an
        /// earlier run that nobody waited for is cleared first, so it cannot release the wait.
        /// </summary>
        public void CancelLoadAsync()
        {
            _ResetEvent.Reset();
            if (AsyncWorker.IsBusy)
            {
                Logger.Write("Cancelling loading abstracts...");
                AsyncWorker.CancelAsync();
                _ResetEvent.WaitOne();
            }
        }

        /// <summary>
        /// Stops any current run first, then starts a new worker, because a BackgroundWorker cannot
        /// be started again while it is busy. A null entity only cancels the current run.
        /// </summary>
        public void LoadExamAsync(EHREntityDescriptor entity)
        {
            CancelLoadAsync();

            if (entity != null)
            {
                if (Globals.IsLoggingEnabled)
                {
                    Logger.Write("Starting abstract loader for {0}...", entity.DisplayName);
                }

                AsyncWorker = CreateWorker();
                AsyncWorker.RunWorkerAsync(new Job() { AbstractLoader = this, Entity = entity });
            }
        }

        /// <summary>
        /// Runs ReplaySeries on a task and blocks until it ends, so it only replays series that
        /// already exist on the entity. Wait throws OperationCanceledException as soon as the token
        /// is cancelled, and an exception from the task surfaces as AggregateException.
        /// </summary>
        public void LoadExam(EHREntityDescriptor entity, CancellationToken cancelToken)
        {
            if (entity != null)
            {
                if (Globals.IsLoggingEnabled)
                {
                    Logger.Write("Starting abstract loader for {0}...", entity.DisplayName);
                }

                var mytask = Task.Factory.StartNew(() => ReplaySeries(entity, cancelToken));
                mytask.Wait(cancelToken);
            }
        }

        /// <summary>
        /// The extension check ignores letter case, so SCAN.DCM counts. A .dcm file that is an
        /// encapsulated PDF with its document element present is treated as a document and gets
        /// magpdf.bmp as its AbstractFilePath, unless that path already ends in .abs. If the DICOM
        /// file cannot be opened, the image still counts as radiology; a failure before that, such
        /// as a null ImageFilePath, is logged and returns false.
        /// </summary>
        private bool IsRadiologyImage(ImageDescriptor image)
        {
            bool isRadImage = false;

            try
            {
                string[] permittedExtensions = new[] { ".dcm", ".tga", ".big" };

                if (permittedExtensions.Any(x => image.ImageFilePath.ToLower().EndsWith(x)))
                {
                    try
                    {
                        isRadImage = true;
                        
                        if (image.ImageFilePath.ToLower().EndsWith(".dcm"))
                        {
                            var dcm = DicomFile.Open(image.ImageFilePath, FileReadOption.Default);
                            
                            if (dcm != null && dcm.Dataset != null && dcm.FileMetaInfo.MediaStorageSOPClassUID == DicomUID.EncapsulatedPDFStorage && dcm.Dataset.Contains(DicomTag.EncapsulatedDocument))
                            {
                                isRadImage = false;

                                if (string.IsNullOrEmpty(image.AbstractFilePath) || !image.AbstractFilePath.ToLower().EndsWith(".abs"))
                                {
                                    image.AbstractFilePath = "magpdf.bmp";
                                }
                            }
                        }                        
                    }
                    catch (Exception)
                    {
                    }
                }                
            }
            catch (Exception ex)
            {
                Logger.Write("Error: IsRadiologyImage {0}", ex.Message);   
            }

            return isRadImage;                      
        }
        #endregion
    }
}
