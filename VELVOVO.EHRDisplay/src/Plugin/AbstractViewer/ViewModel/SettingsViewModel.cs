/*
 * Backs the settings dialog. It builds the general, display-set, notes and window/level pages,
 * keeps track of the selected page, and runs Apply, OK and Cancel. Apply clears the shared
 * Settings store, has each page write its values in list order, then marks the store modified;
 * an exception at any step makes it return false. OK closes the dialog with true only after a
 * successful apply. Cancel closes it with false and writes nothing. CloseDialog is supplied by
 * the host and is skipped while unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
	/// <summary>
	/// Settings Dialog View Model
	/// </summary>
	public class SettingsViewModel : BaseViewModel
	{
		/// <summary>
		/// Close Dialog
		/// </summary>
		public Action<bool> CloseDialog;

		#region Private Data Members

		private readonly ObservableCollection<SettingsPageViewModelBase> settings;
		#endregion Private Data Members

		#region Command Binding Properties

		/// <summary>
		/// Command for applying preference settings
		/// </summary>
		public RelayCommand ApplyCommand
		{
			get { return applyCommand; }
			set
			{
				if (applyCommand == value) return;
				applyCommand = value;
				NotifyPropertyChanged("ApplyCommand");
			}
		}

		/// <summary>
		/// Command for applying preference settings and closing the dialog
		/// </summary>
		public RelayCommand OKCommand
		{
			get { return okCommand; }
			set
			{
				if (okCommand == value) return;
				okCommand = value;
				NotifyPropertyChanged("OKCommand");
			}
		}

		/// <summary>
		/// Command for closing dialog without applying the modified settings
		/// </summary>
		public RelayCommand CancelCommand
		{
			get { return cancelCommand; }
			set
			{
				if (cancelCommand == value) return;
				cancelCommand = value;
				NotifyPropertyChanged("CancelCommand");
			}
		}
		#endregion

		#region Binding Properties

		/// <summary>
		/// List of settings
		/// </summary>
		public ObservableCollection<SettingsPageViewModelBase> Settings
		{
			get { return settings; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SettingsViewModel()
		{
			// The order matters: GeneralSettings reads index 0, and the first page starts out
			// selected.
			settings = new ObservableCollection<SettingsPageViewModelBase>();
			settings.Add(new GeneralSettingsViewModel());
			settings.Add(new DisplaySetSettingsViewModel());
			settings.Add(new NotesSettingsViewModel());
			settings.Add(new PresetSettingsViewModel());

			ApplyCommand = new RelayCommand((p) =>
			{
				Apply();
			});

			OKCommand = new RelayCommand((p) =>
			{
				// If Apply fails, CloseDialog is not called and the dialog stays open.
				if (Apply())
				{
					if (CloseDialog != null)
					{
						CloseDialog(true);
					}
				}
			});

			CancelCommand = new RelayCommand((p) =>
				{
					if (CloseDialog != null)
					{
						CloseDialog(false);
					}
				});

			SelectedItem = settings[0];
		}

		/// <summary>
		/// General Page Settings
		/// </summary>
		public GeneralSettingsViewModel GeneralSettings
		{
			// The "as" cast gives null if index 0 holds any other page type.
			get { return settings[0] as GeneralSettingsViewModel; }
		}

		/// <summary>
		/// Selected Item
		/// </summary>
		public SettingsPageViewModelBase SelectedItem
		{
			get { return _SelectedItem; }
			set
			{
				if (_SelectedItem == value) return;
				_SelectedItem = value;
				NotifyPropertyChanged("SelectedItem");
			}
		}

		/// <summary>
		/// Save Settings
		/// </summary>
		/// <returns></returns>
		private bool Apply()
		{
			try
			{
				// Clearing first means that, after Apply, the store holds only the values the
				// pages write.
				VELVOVO.EHRDisplay.Common.Settings.Instance.Clear();

				foreach (SettingsPageViewModelBase setting in settings)
				{
					setting.Apply();
				}

				VELVOVO.EHRDisplay.Common.Settings.Instance.SetModified();
			}
			catch (Exception)
			{
				// The exception is swallowed, and the false result is the only sign of failure.
				return false;
			}
			return true;
		}

		private SettingsPageViewModelBase _SelectedItem;
		private RelayCommand applyCommand;
		private RelayCommand okCommand;
		private RelayCommand cancelCommand;
		#endregion Binding Properties
	}

}
