/*
 * Edits the row and column counts of the notes image box and stores them under
 * "Notes.ImageBox.Rows" and "Notes.ImageBox.Columns". Setters raise notification and set IsDirty
 * only when the value really changes. The constructor clears IsDirty after loading. Apply writes
 * both counts, edited or not, since the dialog clears the store first. For example, with nothing
 * stored, both reads give 0 and become 1, the page shows 1 x 1, and Apply writes 1 x 1.
 */
#region

using System;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

#endregion

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
    internal class NotesSettingsViewModel : SettingsPageViewModelBase
    {
        private int _imageBoxRows    = 1;
        private int _imageBoxColumns = 1;
        private bool _isDirty;

        public override string Name
        {
            get { return "Notes"; }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty == value) return;

                _isDirty = value;

                NotifyPropertyChanged("IsDirty");
            }
        }

        public int ImageBoxRows
        {
            get { return _imageBoxRows; }
            set
            {
                if (_imageBoxRows == value) return;

                _imageBoxRows = value;

                NotifyPropertyChanged("ImageBoxRows");

                IsDirty = true;
            }
        }

        public int ImageBoxColumns
        {
            get { return _imageBoxColumns; }
            set
            {
            	if (_imageBoxColumns == value) return;

            	_imageBoxColumns = value;

            	NotifyPropertyChanged("ImageBoxColumns");

                IsDirty = true;
            }
        }
        /// <summary>
        /// Math.Max keeps both counts at least 1, so a missing, zero or negative stored value
        /// becomes 1.
        /// </summary>
        public NotesSettingsViewModel()
        {
            Settings settings = Settings.Instance;

            int Rows = settings.GetIntValue("Notes.ImageBox.Rows", 0);

            this.ImageBoxRows = Math.Max(1, Rows);

            int Columns = settings.GetIntValue("Notes.ImageBox.Columns", 0);

            this.ImageBoxColumns = Math.Max(1, Columns);

            // Must come after the two assignments above, since their setters mark the page dirty
            // whenever a loaded value differs from 1.
            this.IsDirty = false;
        }

        public override void Apply()
        {
            Settings settings = Settings.Instance;

            settings.SetIntValue("Notes.ImageBox.Rows",    ImageBoxRows);
            settings.SetIntValue("Notes.ImageBox.Columns", ImageBoxColumns);
        }
    }
}
