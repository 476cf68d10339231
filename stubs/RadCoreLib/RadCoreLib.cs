/*
 * Stand-in for the imaging engine's interop types (RadCoreLib): the image set, the hanging
 * protocol, the display controller and the engine options that RadCore.Net drives. The engine is a
 * renderer and is not rebuilt: an image set keeps the image files it is given and, when its exam
 * is loaded, reports its progress image by image (0-100) without decoding anything; the display
 * controller keeps the exams built from image sets and a hanging protocol, loads, displays and
 * closes them, and its owner control shows them as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RadCoreLib
{
    /// <summary>
    /// A series of images. examId is the exam (entity) the set belongs to.
    /// </summary>
    public interface imageset
    {
        int Id { get; set; }
        int examId { get; set; }
        double LoadProgress { get; }
        bool IsReady { get; }
        IList<string> Images { get; }
        void AddImage(string filePath);
        event Action LoadProgressChanged;
    }

    public class imagesetClass : imageset
    {
        private readonly List<string> _Images = new List<string>();

        public int Id { get; set; }

        public int examId { get; set; }

        public double LoadProgress { get; private set; }

        public bool IsReady { get; private set; }

        public IList<string> Images
        {
            get { return _Images.AsReadOnly(); }
        }

        public event Action LoadProgressChanged;

        public void AddImage(string filePath)
        {
            _Images.Add(filePath);
            LoadProgress = 0;
            IsReady = false;
        }

        /// <summary>
        /// Progress is raised once per image (once for an empty set); the set is ready at 100.
        /// </summary>
        internal void Load()
        {
            int count = Math.Max(_Images.Count, 1);
            for (int i = 1; i <= count; i++)
            {
                LoadProgress = 100.0 * i / count;
                IsReady = i == count;
                if (LoadProgressChanged != null)
                    LoadProgressChanged();
            }
        }
    }

    /// <summary>
    /// How an exam is laid out: image boxes, the display sets made and the memory level needed.
    /// </summary>
    public interface hangingProtocol
    {
        int ImageBoxRows { get; set; }
        int ImageBoxColumns { get; set; }
        int MinVirtualMemory { get; set; }
        bool CreateSeriesDisplaySets { get; set; }
        bool CreateSingleImageDisplaySets { get; set; }
        bool CreateAllImagesDisplaySet { get; set; }
        bool AutoLoadDisplaySet { get; set; }
    }

    public class hangingProtocolClass : hangingProtocol
    {
        public int ImageBoxRows { get; set; }
        public int ImageBoxColumns { get; set; }
        public int MinVirtualMemory { get; set; }
        public bool CreateSeriesDisplaySets { get; set; }
        public bool CreateSingleImageDisplaySets { get; set; }
        public bool CreateAllImagesDisplaySet { get; set; }
        public bool AutoLoadDisplaySet { get; set; }
    }

    /// <summary>
    /// One exam as the controller holds it.
    /// </summary>
    public class Exam
    {
        public int Id { get; internal set; }
        public imageset[] ImageSets { get; internal set; }
        public hangingProtocol HangingProtocol { get; internal set; }
        public bool IsLoaded { get; internal set; }
    }

    public class DisplayController
    {
        private readonly Action<int> _LoadFailed;
        private readonly Action _Changed;
        private readonly List<Exam> _Exams = new List<Exam>();

        internal DisplayController(Action<int> loadFailed, Action changed)
        {
            _LoadFailed = loadFailed;
            _Changed = changed;
        }

        public IList<Exam> Exams
        {
            get { return _Exams.AsReadOnly(); }
        }

        /// <summary>
        /// Id of the exam on screen; 0 when none is.
        /// </summary>
        public int DisplayedExamId { get; private set; }

        /// <summary>
        /// The exam takes the id of the exam its image sets belong to; building it again replaces it.
        /// </summary>
        public void CreateExam(imageset[] imageSets, hangingProtocol protocol, out int examId)
        {
            examId = imageSets.Length > 0 ? imageSets[0].examId : 0;
            int id = examId;
            _Exams.RemoveAll(x => x.Id == id);
            _Exams.Add(new Exam { Id = examId, ImageSets = imageSets, HangingProtocol = protocol });
            _Changed();
        }

        /// <summary>
        /// Loads every image set of the exam; an exam the controller does not hold fails to load.
        /// </summary>
        public void LoadExam(int examId)
        {
            Exam exam = Find(examId);
            if (exam == null)
            {
                _LoadFailed(examId);
                return;
            }
            foreach (imagesetClass set in exam.ImageSets.OfType<imagesetClass>())
                set.Load();
            exam.IsLoaded = true;
            _Changed();
        }

        public void AutoDisplay(int examId)
        {
            if (Find(examId) == null)
                return;
            DisplayedExamId = examId;
            _Changed();
        }

        public void CloseExam(int examId)
        {
            _Exams.RemoveAll(x => x.Id == examId);
            if (DisplayedExamId == examId)
                DisplayedExamId = 0;
            _Changed();
        }

        private Exam Find(int examId)
        {
            return _Exams.FirstOrDefault(x => x.Id == examId);
        }
    }

    /// <summary>
    /// Engine options by name; a name never set reads as null.
    /// </summary>
    public class Options
    {
        private readonly Dictionary<string, string> _Items = new Dictionary<string, string>();

        public string this[string key]
        {
            get
            {
                string value;
                return _Items.TryGetValue(key, out value) ? value : null;
            }
            set { _Items[key] = value; }
        }

        public void Clear()
        {
            _Items.Clear();
        }
    }
}
