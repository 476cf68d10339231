/*
 * Builds the display item for one series: a caption, a position label and a thumbnail made from
 * the first image's abstract file. When no thumbnail can be made, it falls back to a PDF, report
 * or video icon. Caption, thumbnail, label and load progress raise change notifications for
 * binding, while the ids and the descriptor are plain fields set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VELVOVO.EHRDisplay.Common;
using GalaSoft.MvvmLight;
using System.Windows.Media.Imaging;

namespace VELVOVO.EHRDisplay.Viewer
{
    public class AbstractItemViewModel : ViewModelBase
    {
        #region Fields

        private string _Caption = "";
        private BitmapImage _ThumbnailImage = null;
        private int _SeriesId = 0; // این همان شماره سری است
        private int _EntityId = 0;
        private string _LowerLabel = "";
        private SeriesDescriptor _SeriesDescriptor;
        /// <summary>
        /// LoadProgress starts at zero and notifies on every set, even when the value is unchanged,
        /// because none of the setters in this class compares before raising.
        /// </summary>
        private double _LoadProgress = 0;

        #endregion
        #region Properties

        public string Caption
        {
            get { return _Caption; }
            set
            {
                _Caption = value;
                RaisePropertyChanged("Caption");
            }
        }
        public BitmapImage ThumbnailImage
        {
            get { return _ThumbnailImage; }
            set
            {
                _ThumbnailImage = value;
                RaisePropertyChanged("ThumbnailImage");
            }
        }

        public int SeriesId
        {
            get { return _SeriesId; }
            set { _SeriesId = value; }
        }

        public int EntityId
        {
            get { return _EntityId; }
            set { _EntityId = value; }
        }

        public string LowerLabel
        {
            get { return _LowerLabel; }
            set
            {
                _LowerLabel = value;
                RaisePropertyChanged("LowerLabel");
            }
        }

        public SeriesDescriptor SeriesDescriptor
        {
            get { return _SeriesDescriptor; }
            set { _SeriesDescriptor = value; }
        }

        public double LoadProgress
        {
            get { return _LoadProgress; }
            set
            {
                _LoadProgress = value;
                RaisePropertyChanged("LoadProgress");
            }
        }

        #endregion

        public AbstractItemViewModel(EHREntityDescriptor Entity, SeriesDescriptor series)
        {
            // A null series or entity leaves the caption null and sets the matching id to -1.
            Caption = series?.SeriesDescription;
            SeriesId = series?.Id ?? -1;
            EntityId = Entity?.Id ?? -1;
            SeriesDescriptor = series;

            // Any exception here is swallowed, including the one thrown when series is null. The
            // item is still created, but it may be left with an empty label and no thumbnail.
            try
            {
                if (series.ImageCollection != null &&
                    series.ImageCollection.Count > 0)
                {
                    // PACS series count frames when the series is multiframe and images otherwise,
                    // so 40 frames give "1/40" and three single-frame images give "1/3". Every
                    // other entity type shows "1/1".
                    if (series.EntityType == EHREntityType.RadiologyReport)
                        LowerLabel = $"1/{(series.IsMultiframe ? series.FrameCount : series.ImageCollection.Count)}";
                    else
                        LowerLabel = $"1/1";

                    List<string> videoExtnList = new List<string> { ".asf", ".asx", ".avi", ".wav", ".wma", ".wax", ".wm", ".wmv", ".wvx", ".mp4" };

                    string AbstractFilePath = series.ImageCollection[0].AbstractFilePath;
                    string ImageFilePath = series.ImageCollection[0].ImageFilePath;

                    ThumbnailImage = ThumbnailMaker.Create(AbstractFilePath);
                    // Icons are tried in order: PDF first, then report for the maghtml marker or a
                    // .dcm file, then video by extension. A file that matches none of these keeps
                    // a null thumbnail.
                    if (ThumbnailImage == null)
                    {
                        if (AbstractFilePath.Contains("magpdf.bmp") || ImageFilePath.ToLower().EndsWith(".pdf"))
                            ThumbnailImage = ThumbnailMaker.CreateIcon(Resources.pdficon);
                        else if (AbstractFilePath.Contains("maghtml.bmp") || ImageFilePath.ToLower().EndsWith(".dcm"))
                            ThumbnailImage = ThumbnailMaker.CreateIcon(Resources.ReportIcon);
                        else if (videoExtnList.Contains(Path.GetExtension(ImageFilePath).ToLower()))
                            ThumbnailImage = ThumbnailMaker.CreateIcon(Resources.VideoIcon);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
