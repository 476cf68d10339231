/*
 * Lets the user edit the image-box grid and display-set options for each modality and saves them
 * back to Settings.Instance. The constructor builds one DisplaySetSetting per entry of
 * Globals.Modalities, fills each from keys of the form "DisplaySets.{modality}.…", and selects the
 * first entry. The view edits the selected entry, whose setters mark it dirty. Apply then writes
 * every entry back under the same keys, so the key strings here and in the constructor must stay
 * identical.
 */
#region

using System;
using System.Collections.ObjectModel;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

#endregion

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
    /// <summary>
    /// One modality's layout and display-set flags. Every setter marks IsDirty, even when the new
    /// value equals the old one. The class raises no change notification, so a bound view sees only
    /// the values present when it read them.
    /// </summary>
    internal class DisplaySetSetting
    {
        public string Modality   { get; set; }
        public bool   IsDirty    { get; set; }
        /// <summary>
        /// The defaults apply to any modality with nothing stored: a 1 x 1 grid, series display
        /// sets on, and the other three flags off.
        /// </summary>
        private int _imageBoxRows    = 1;
        private int _imageBoxColumns = 1;
        private bool _CreateSeriesDisplaySets = true;
        private bool _CreateSingleImageDisplaySets;
        private bool _CreateAllImagesDisplaySet;
        private bool _AutoLoadDisplaySet;

        public int ImageBoxRows
        {
            get { return _imageBoxRows; }
            set
            {
                _imageBoxRows = value ;
                IsDirty = true;
            }
        }

        public int ImageBoxColumns
        {
            get { return _imageBoxColumns; }
            set
            {
                _imageBoxColumns = value;
                IsDirty = true;
            }
        }

        public bool CreateSeriesDisplaySets
        {
            get { return _CreateSeriesDisplaySets; }
            set
            {
                _CreateSeriesDisplaySets = value;
                IsDirty = true;
            }
        }

        public bool CreateSingleImageDisplaySets
        {
            get { return _CreateSingleImageDisplaySets; }
            set
            {
                _CreateSingleImageDisplaySets = value;
                IsDirty = true;
            }
        }

        public bool CreateAllImagesDisplaySet
        {
            get { return _CreateAllImagesDisplaySet; }
            set
            {
                _CreateAllImagesDisplaySet = value;
                IsDirty = true;
            }
        }

        public bool AutoLoadDisplaySet
        {
            get { return _AutoLoadDisplaySet; }
            set
            {
                _AutoLoadDisplaySet = value;
                IsDirty = true;
            }
        }
    }

    /// <summary>
    /// Each settings page supplies a fixed label in Name and writes its edited values to
    /// Settings.Instance in Apply.
    /// </summary>
    public abstract class SettingsPageViewModelBase : BaseViewModel
    {
        public abstract string Name { get; }

        public abstract void Apply();
    }

    internal class DisplaySetSettingsViewModel : SettingsPageViewModelBase
    {
        private ObservableCollection<DisplaySetSetting> _Modalities;
        private DisplaySetSetting _SelectedModality;

        public override string Name
        {
            get { return "Layout"; }
        }

        public ObservableCollection<DisplaySetSetting> Modalities
        {
            get { return _Modalities; }
            set
            {
                if (ReferenceEquals(_Modalities, value)) return;

                _Modalities = value;

                NotifyPropertyChanged("Modalities");
            }
        }

        /// <summary>
        /// The entries are created first and filled afterwards, so every modality exists in the
        /// list even when it has no stored values.
        /// </summary>
        public DisplaySetSettingsViewModel()
        {
            Modalities = new ObservableCollection<DisplaySetSetting>();

            // Create all modalities
            foreach (string Modality in Globals.Modalities)
            {
                Modalities.Add(new DisplaySetSetting
                {
                    Modality = Modality
                });
            }

            Settings settings = Settings.Instance;

            foreach (DisplaySetSetting Modality in Modalities)
            {
                // A missing or zero row count (both read as 0) leaves this modality on all its
                // defaults; its columns and four flags are then not read at all.
                int Rows = settings.GetIntValue(string.Format("DisplaySets.{0}.ImageBox.Rows", Modality.Modality), 0);

                if (Rows == 0) continue;

                // Math.Max turns a negative stored count into 1. A missing column count reads as 0
                // and also becomes 1, so a stored 3 rows with no columns gives a 3 x 1 grid.
                Modality.ImageBoxRows    = Math.Max(1, Rows);

                int Columns = settings.GetIntValue(string.Format("DisplaySets.{0}.ImageBox.Columns", Modality.Modality), 0);

                Modality.ImageBoxColumns = Math.Max(1, Columns);
                // -1 marks a missing key. For series display sets, a missing key counts as on: 1
                // or -1 gives true and only a stored 0 gives false. For the other three flags,
                // only a positive value gives true.
                int seriesDisplaySets = settings.GetIntValue(string.Format("DisplaySets.{0}.CreateSeriesDisplaySets", Modality.Modality), -1); // by default we create series display sets
                Modality.CreateSeriesDisplaySets = seriesDisplaySets > 0 || seriesDisplaySets == -1 ? true : false;
                int singleImageDisplaySets = settings.GetIntValue(string.Format("DisplaySets.{0}.CreateSingleImageDisplaySets", Modality.Modality), -1);
                Modality.CreateSingleImageDisplaySets = singleImageDisplaySets > 0 ? true : false;
                int allImagesDisplaySets = settings.GetIntValue(string.Format("DisplaySets.{0}.CreateAllImagesDisplaySet", Modality.Modality), -1);
                Modality.CreateAllImagesDisplaySet = allImagesDisplaySets > 0 ? true : false;
                int autoLoadDisplaySets = settings.GetIntValue(string.Format("DisplaySets.{0}.AutoLoadDisplaySet", Modality.Modality), -1);
                Modality.AutoLoadDisplaySet = autoLoadDisplaySets > 0 ? true : false;
            }

            // Globals.Modalities must hold at least one entry, or indexing element 0 throws.
            SelectedModality = Modalities[0];
        }

        public DisplaySetSetting SelectedModality
        {
            get { return _SelectedModality; }
            set
            {
                if (ReferenceEquals(_SelectedModality, value)) return;

                _SelectedModality = value;

                NotifyPropertyChanged("SelectedModality");
            }
        }

        /// <summary>
        /// Writes every entry, edited or not, since the dialog clears the store first. The flags are
        /// stored as 1 or 0, so the constructor's "&gt; 0" test reads them back unchanged.
        /// </summary>
        public override void Apply()
        {
            Settings settings = Settings.Instance;

            foreach (DisplaySetSetting Modality in Modalities)
            {
                settings.SetIntValue(string.Format("DisplaySets.{0}.ImageBox.Rows",    Modality.Modality), Modality.ImageBoxRows);
                settings.SetIntValue(string.Format("DisplaySets.{0}.ImageBox.Columns", Modality.Modality), Modality.ImageBoxColumns);
                settings.SetIntValue(string.Format("DisplaySets.{0}.CreateSeriesDisplaySets", Modality.Modality), Modality.CreateSeriesDisplaySets ? 1 : 0);
                settings.SetIntValue(string.Format("DisplaySets.{0}.CreateSingleImageDisplaySets", Modality.Modality), Modality.CreateSingleImageDisplaySets ? 1 : 0);
                settings.SetIntValue(string.Format("DisplaySets.{0}.CreateAllImagesDisplaySet", Modality.Modality), Modality.CreateAllImagesDisplaySet ? 1 : 0);
                settings.SetIntValue(string.Format("DisplaySets.{0}.AutoLoadDisplaySet", Modality.Modality), Modality.AutoLoadDisplaySet ? 1 : 0);
            }
        }
    }
}
