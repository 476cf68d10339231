/*
 * Holds the "General" settings page: two debug settings stored in Settings.Instance, plus
 * read-only information values. Only RemapImagesShareFolder and AlternateImageFolder are loaded by
 * the constructor and saved by Apply. EnableLogging and ForceViewerInstall read and write Globals
 * and Version.Instance directly, so their changes take effect at once and Apply ignores them. The
 * five information strings are assigned by other code and never stored here. The DisplayName,
 * Category, Description and ReadOnly attributes label and group the properties for editors that
 * read System.ComponentModel metadata, such as a property grid.
 */
#region

using System;
using System.ComponentModel;
using VELVOVO.EHRDisplay.Common;
using Version = VELVOVO.EHRDisplay.Common.Version;

#endregion

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
    public class GeneralSettingsViewModel : SettingsPageViewModelBase
    {
        public override string Name
        {
            get { return "General"; }
        }

        private bool _RemapImagesShareFolder;

        /// <summary>
        /// Appears under "Debug" with the label given here. The flag only takes effect where other
        /// code reads the stored key after Apply.
        /// </summary>
        [DisplayName("Remap Images Share Folder")]
        [Category("Debug")]
        [Description("Redirect images network share folder to an alternate location")]
        public bool RemapImagesShareFolder
        {
            get { return _RemapImagesShareFolder; }
            set
            {
                if (_RemapImagesShareFolder == value) return;

                _RemapImagesShareFolder = value;

                NotifyPropertyChanged("RemapImagesShareFolder");
            }
        }

        /// <summary>
        /// Null when nothing is stored, since the constructor passes null as the default.
        /// </summary>
        private string _AlternateImageFolder;

        [DisplayName("Alternate Image Folder")]
        [Category("Debug")]
        [Description("Alternate location of images")]
        public string AlternateImageFolder
        {
            get { return _AlternateImageFolder; }
            set
            {
                if (string.Equals(_AlternateImageFolder, value, StringComparison.Ordinal)) return;

                _AlternateImageFolder = value;

                NotifyPropertyChanged("AlternateImageFolder");
            }
        }

        /// <summary>
        /// Read from Version.Instance on every get with no notification of its own, so a bound
        /// editor shows whatever the value is when it reads it.
        /// </summary>
        [DisplayName("Plugin Version")]
        [Category("Information")]
        [Description("Plugin Version")]
        [ReadOnly(true)]
        public string PluginVersion
        {
            get { return Version.Instance.PluginVersion ; }
        }

        private string _filter;
        /// <summary>
        /// ReadOnly(true) only stops editing through an attribute-aware editor; code can still
        /// assign it. Like the other information strings, it starts null and is neither loaded nor
        /// saved here.
        /// </summary>
        [DisplayName("Filter")]
        [Category("Information")]
        [Description("Filter (Radiology, Notes or both)")]
        [ReadOnly(true)]
        public string Filter
        {
        	get { return _filter;  }
        	set
			{
				if (string.Equals(_filter, value, StringComparison.Ordinal)) return;

				_filter = value;

				NotifyPropertyChanged ("Filter");
			}
        }

        private string _mode;
        [DisplayName("Mode")]
        [Category("Information")]
        [Description("Mode (Detailed or Compact)")]
        [ReadOnly(true)]
        public string Mode
        {
        	get { return _mode;  }
        	set
			{
				if (string.Equals(_mode, value, StringComparison.Ordinal)) return;

				_mode = value;

				NotifyPropertyChanged ("Mode");
			}
        }

        private string _radiology;
        [DisplayName("Radiology")]
        [Category("Information")]
        [Description("Display Radiology Images")]
        [ReadOnly(true)]
        public string Radiology
        {
        	get { return _radiology;  }
        	set
			{
				if (string.Equals(_radiology, value, StringComparison.Ordinal)) return;

				_radiology = value;

				NotifyPropertyChanged ("Radiology");
			}
        }

        private string _notes;
        [DisplayName("Notes")]
        [Category("Information")]
        [Description("Display Notes")]
        [ReadOnly(true)]
        public string Notes
        {
        	get { return _notes;  }
        	set
			{
				if (string.Equals(_notes, value, StringComparison.Ordinal)) return;

				_notes = value;

				NotifyPropertyChanged ("Notes");
			}
        }

        private string _compact;
        [DisplayName("Compact")]
        [Category("Information")]
        [Description("Run in Compact or Detailed Mode")]
        [ReadOnly(true)]
        public string Compact
        {
        	get { return _compact;  }
        	set
			{
				if (string.Equals(_compact, value, StringComparison.Ordinal)) return;

				_compact = value;

				NotifyPropertyChanged ("Compact");
			}
        }

        /// <summary>
        /// Compared through the getter so that nothing is raised when Globals already holds the
        /// value. The change goes straight to Globals.IsLoggingEnabled rather than waiting for
        /// Apply.
        /// </summary>
        [DisplayName("Enable Logging")]
        [Category("Information")]
        [Description("Enable Trace Log")]
        [ReadOnly(false)]
        public bool EnableLogging
        {
        	get { return Globals.IsLoggingEnabled;  }
        	set
			{
				if (EnableLogging == value) return;

				Globals.IsLoggingEnabled = value;
				
				NotifyPropertyChanged ("EnableLogging");
			}
        }

        /// <summary>
        /// With no ReadOnly attribute, this stays editable alongside the read-only information
        /// values. It writes straight to Version.Instance on every change, with no Apply step.
        /// </summary>
        [DisplayName("Force Viewer Install")]
        [Category("Information")]
        [Description("Install Viewer next time images are loaded.")]
        public bool ForceViewerInstall
        {
        	get { return Version.Instance.ForceViewerInstall;  }
        	set
			{
				if (ForceViewerInstall == value) return;

				Version.Instance.ForceViewerInstall = value;
				
				NotifyPropertyChanged ("ForceViewerInstall");
			}
        }

        /// <summary>
        /// Assigning through the setters raises notifications before any view is bound, which is
        /// harmless. A missing key gives false for the flag and null for the folder.
        /// </summary>
        public GeneralSettingsViewModel()
        {
            Settings settings = Settings.Instance;

            RemapImagesShareFolder = settings.GetBoolValue  ("General.Debug.RemapImagesShareFolder", false);
            AlternateImageFolder   = settings.GetStringValue("General.Debug.AlternateImageFolder", null);
        }

        /// <summary>
        /// Writes both debug values every time, whether or not they changed.
        /// </summary>
        public override void Apply()
        {
            Settings settings = Settings.Instance;

            settings.SetBoolValue  ("General.Debug.RemapImagesShareFolder", RemapImagesShareFolder);
            settings.SetStringValue("General.Debug.AlternateImageFolder",   AlternateImageFolder);
        }
    }
}
