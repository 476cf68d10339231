/*
 * Holds window/level presets grouped by modality. It loads them from the shared Settings store
 * when constructed and writes them back in Apply. Keys follow "Presets.{modality}.PresetCount" and
 * "Presets.{modality}.Preset.{index}.{field}", where index runs from 0 to count-1. New and Edit go
 * through the EditPreset callback, whose bool argument marks a new preset; for a new preset, its
 * return value decides whether the preset is kept. Choosing a modality resets the selected preset
 * to that modality's first entry or to null, and the Edit and Delete commands need both
 * selections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
	/// <summary>
	/// Settings ViewModel for Window/Level Presets
	/// </summary>
	internal class PresetSettingsViewModel : SettingsPageViewModelBase
	{
		/// <summary>
		/// Edit Preset method
		/// </summary>
		public Func<PresetSetting, bool, bool> EditPreset;

		#region SettingsPageViewModelBase Members

		/// <summary>
		/// Name of Preset type Setting page
		/// </summary>
		public override string Name
		{
			get { return "Window/Level"; }
		}

		#endregion // SettingsPageViewModelBase Members

		#region Public Properties

		/// <summary>
		/// Window/Level Presets per Modality
		/// </summary>
		public ObservableCollection<ModalityPresetSettings> ModalityPresets
		{
			get { return _ModalityPresets; }
			set
			{
				// The check compares references, so assigning the same collection again raises no
				// change notification.
				if (_ModalityPresets == value) return;
				_ModalityPresets = value;
				NotifyPropertyChanged("ModalityPresets");
			}
		}

		#endregion // Public Properties

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public PresetSettingsViewModel()
		{
			// This list fixes which modalities exist and their order, with "Default" first and
			// selected below. Each modality string is part of the settings keys, so changing one
			// stops its stored presets from being read.
			ModalityPresets = new ObservableCollection<ModalityPresetSettings>();
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "Default" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "CR" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "CT" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "DOC" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "DX" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "US" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "MR" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "OT" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "SC" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "XA" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "MG" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "NM" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "PT" });
			ModalityPresets.Add(new ModalityPresetSettings() { Modality = "RF" });

			// load settings
			VELVOVO.EHRDisplay.Common.Settings settings = VELVOVO.EHRDisplay.Common.Settings.Instance;

			// One counter is reused across modalities and overwritten for each one before use.
			int count = 0;
			foreach (ModalityPresetSettings modalityPreset in ModalityPresets)
			{
				// Load Preset array
				count = settings.GetIntValue(string.Format("Presets.{0}.PresetCount", modalityPreset.Modality), 0);
				// A missing PresetCount key reads as the fallback 0, and the loop then adds
				// nothing. For example, "Presets.CT.PresetCount" = 2 reads CT's Preset.0 and
				// Preset.1.
				for (int i = 0; i < count; i++)
				{
					PresetSetting preset = new PresetSetting();
					// The second argument of each read is its fallback, so an absent field becomes
					// a null name or function key, or a width or center of 0.
					preset.Name = settings.GetStringValue(string.Format("Presets.{0}.Preset.{1}.Name", modalityPreset.Modality, i), null);
					preset.WindowWidth = settings.GetIntValue(string.Format("Presets.{0}.Preset.{1}.WindowWidth", modalityPreset.Modality, i), 0);
					preset.WindowCenter = settings.GetIntValue(string.Format("Presets.{0}.Preset.{1}.WindowCenter", modalityPreset.Modality, i), 0);
					preset.FunctionKey = settings.GetStringValue(string.Format("Presets.{0}.Preset.{1}.FunctionKey", modalityPreset.Modality, i), null);
					modalityPreset.Presets.Add(preset);
				}
			}

			// Selecting through the setter also selects the first Default preset, or null when
			// Default has none.
			SelectedModalityPreset = ModalityPresets[0];

			// Edit and Delete share the CanEdit test, which needs both a modality and a preset to
			// be selected.
			NewCommand = new RelayCommand((p) => OnNewPreset());
			EditCommand = new RelayCommand((p) => OnEditPreset(), (p) => CanEdit);
			DeleteCommand = new RelayCommand((p) => OnDeletePreset(), (p) => CanEdit);
		}

		#endregion // Constructor

		#region Delete

		/// <summary>
		/// Delete selected preset
		/// </summary>
		private void OnDeletePreset()
		{
			// Delete runs only with both selections set.
			if (SelectedPreset != null
				&& SelectedModalityPreset != null)
			{
				SelectedModalityPreset.Presets.Remove(SelectedPreset);
				// After removal, the selection goes to the first remaining preset, not to a
				// neighbour. It becomes null when the list empties, which makes CanEdit false.
				SelectedPreset = SelectedModalityPreset.Presets.Count > 0 ? SelectedModalityPreset.Presets[0] : null;
			}
		}

		#endregion // Delete

		#region New & Edit

		/// <summary>
		/// Edit selected preset
		/// </summary>
		private void OnEditPreset()
		{
			if (EditPreset != null
				&& SelectedPreset != null
				&& SelectedModalityPreset != null)
			{
				// The callback's return value is not used here, unlike for new presets.
				EditPreset(SelectedPreset, false);
			}
		}

		/// <summary>
		/// New preset
		/// </summary>
		private void OnNewPreset()
		{
			// Nothing happens unless the host has assigned EditPreset and a modality is selected.
			if (EditPreset != null
				&& SelectedModalityPreset != null)
			{
				PresetSetting preset = new PresetSetting();
				// The blank preset is added to the selected modality only when the callback
				// returns true; on false it is discarded.
				if (EditPreset(preset, true))
				{
					SelectedModalityPreset.Presets.Add(preset);
					// The new preset becomes the selection, so Edit and Delete apply to it
					// straight away.
					SelectedPreset = preset;
				}
			}
		}

		#endregion // New & Edit

		#region Private Properties

		/// <summary>
		/// Can user Edit preset
		/// </summary>
		private bool CanEdit
		{
			get
			{
				// Backs the can-execute test of EditCommand and DeleteCommand.
				return SelectedPreset != null && SelectedModalityPreset != null;
			}
		}

		private ObservableCollection<ModalityPresetSettings> _ModalityPresets;

		#endregion // Private Properties

		#region Public Properties

		public ModalityPresetSettings SelectedModalityPreset
		{
			get { return _selectedModalityPreset; }
			set
			{
				if (_selectedModalityPreset == value)
					return;
				_selectedModalityPreset = value;
				NotifyPropertyChanged("CanEdit");
				NotifyPropertyChanged("SelectedModalityPreset");
				NotifyPropertyChanged("ModalityPresetSettings");
				// Switching, for example, to CT with two presets selects CT's first preset.
				// Switching to a modality with none, or to null, clears SelectedPreset.
				if (_selectedModalityPreset != null && _selectedModalityPreset.Presets.Count > 0)
				{
					SelectedPreset = _selectedModalityPreset.Presets[0];
				}
				else
				{
					SelectedPreset = null;
				}
			}
		}
		#endregion // Public Properties

		#region Apply

		/// <summary>
		/// Apply settings
		/// </summary>
		public override void Apply()
		{
			// Save settings
			VELVOVO.EHRDisplay.Common.Settings settings = VELVOVO.EHRDisplay.Common.Settings.Instance;

			int count = 0;
			foreach (ModalityPresetSettings modalityPreset in ModalityPresets)
			{
				// No keys are written for an empty modality, so on reload its PresetCount falls
				// back to 0 only if the store holds no earlier value for it.
				if (modalityPreset.Presets.Count > 0)
				{
					// The index restarts at 0 for each modality, so the stored indices run without
					// gaps from 0 to Count-1. This matches the PresetCount that the constructor
					// reads back.
					count = 0;
					settings.SetIntValue(string.Format("Presets.{0}.PresetCount", modalityPreset.Modality), modalityPreset.Presets.Count);
					foreach (PresetSetting preset in modalityPreset.Presets)
					{
						settings.SetStringValue(string.Format("Presets.{0}.Preset.{1}.Name", modalityPreset.Modality, count), preset.Name);
						settings.SetIntValue(string.Format("Presets.{0}.Preset.{1}.WindowWidth", modalityPreset.Modality, count), preset.WindowWidth);
						settings.SetIntValue(string.Format("Presets.{0}.Preset.{1}.WindowCenter", modalityPreset.Modality, count), preset.WindowCenter);
						settings.SetStringValue(string.Format("Presets.{0}.Preset.{1}.FunctionKey", modalityPreset.Modality, count), preset.FunctionKey);
						count++;
					}
				}
			}
		}

		#endregion // Apply
		
		#region Public Properties

		/// <summary>
		/// Selected Preset
		/// </summary>
		public PresetSetting SelectedPreset
		{
			get { return _SelectedPreset; }
			set
			{
				// Reassigning the current preset raises no notification.
				if (_SelectedPreset == value)
					return;
				_SelectedPreset = value;
				NotifyPropertyChanged("CanEdit");
				NotifyPropertyChanged("SelectedPreset");
			}
		}

		/// <summary>
		/// Command for creating new Preset
		/// </summary>
		public RelayCommand NewCommand
		{
			get { return _NewCommand; }
			set
			{
				if (_NewCommand == value) return;
				_NewCommand = value;
				NotifyPropertyChanged("NewCommand");
			}
		}

		/// <summary>
		/// Command for editing Preset
		/// </summary>
		public RelayCommand EditCommand
		{
			get { return _EditCommand; }
			set
			{
				if (_EditCommand == value) return;
				_EditCommand = value;
				NotifyPropertyChanged("EditCommand");
			}
		}

		/// <summary>
		/// Command for deleting Preset
		/// </summary>
		public RelayCommand DeleteCommand
		{
			get { return _DeleteCommand; }
			set
			{
				if (_DeleteCommand == value) return;
				_DeleteCommand = value;
				NotifyPropertyChanged("DeleteCommand");
			}
		}

		private PresetSetting _SelectedPreset;
		private RelayCommand _NewCommand;
		private RelayCommand _EditCommand;
		private RelayCommand _DeleteCommand;
		private ModalityPresetSettings _selectedModalityPreset;
		
		#endregion // Public Properties
	}
}
