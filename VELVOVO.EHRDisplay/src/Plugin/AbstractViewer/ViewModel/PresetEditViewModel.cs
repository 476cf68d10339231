/*
 * Backs a dialog that edits one window/level preset: name, width, center and function key. The
 * constructor copies the preset's values into local properties, so edits stay apart from the
 * preset until OK. OKCommand copies all four back into the same PresetSetting and calls
 * CloseDialog(true). CancelCommand calls CloseDialog(false) and leaves the preset as it was. The
 * view must assign CloseDialog for either command to close the dialog.
 */
#region

using System;
using System.Collections.ObjectModel;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

#endregion

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
    internal class PresetEditViewModel : BaseViewModel
    {
        private ObservableCollection<string>  _FunctionKeys;
        private string   _FunctionKey;
        private int      _WindowWidth;
        private int      _WindowCenter;
        /// <summary>
        /// Set by whoever shows the dialog; true means confirmed. If it is left null, OK still
        /// writes to the preset but nothing closes.
        /// </summary>
        public  Action<bool> CloseDialog;
        #region Public properties

        public ObservableCollection<string> FunctionKeys
        {
            get { return _FunctionKeys; }
            set
            {
                if (ReferenceEquals(_FunctionKeys, value)) return;

                _FunctionKeys = value;

                NotifyPropertyChanged("FunctionKeys");
            }
        }

        public string FunctionKey
        {
            get { return _FunctionKey; }
            set
            {
                if (string.Equals(_FunctionKey, value, StringComparison.Ordinal)) return;

                _FunctionKey = value;

                NotifyPropertyChanged("FunctionKey");
            }
        }

        public int WindowWidth
        {
            get { return _WindowWidth; }
            set
            {
                if (_WindowWidth == value) return;

                _WindowWidth = value;

                NotifyPropertyChanged("WindowWidth");
            }
        }

        public int WindowCenter
        {
            get { return _WindowCenter; }
            set
            {
                if (_WindowCenter == value) return;

                _WindowCenter = value;

                NotifyPropertyChanged("WindowCenter");
            }
        }

        private string _Name = "";

        public string Name
        {
            get { return _Name; }
            set
            {
                if (string.Equals(_Name, value, StringComparison.Ordinal)) return;

                _Name = value;

                NotifyPropertyChanged("Name");
            }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// presetSetting must not be null; its properties are read straight away. Function keys F1
        /// to F12 are offered, with "(None)" first.
        /// </summary>
        public PresetEditViewModel(PresetSetting presetSetting)
        {
            FunctionKeys = new ObservableCollection<string>();
            FunctionKeys.Add("(None)");
            FunctionKeys.Add("F1");
            FunctionKeys.Add("F2");
            FunctionKeys.Add("F3");
            FunctionKeys.Add("F4");
            FunctionKeys.Add("F5");
            FunctionKeys.Add("F6");
            FunctionKeys.Add("F7");
            FunctionKeys.Add("F8");
            FunctionKeys.Add("F9");
            FunctionKeys.Add("F10");
            FunctionKeys.Add("F11");
            FunctionKeys.Add("F12");

            // The selection starts at the preset's own key when the list holds it, else at
            // "(None)". On OK the preset's FunctionKey becomes whatever is selected then.
            this.FunctionKey    = FunctionKeys.Contains(presetSetting.FunctionKey) ? presetSetting.FunctionKey : FunctionKeys[0];

            this.Name           = presetSetting.Name;
            this.WindowWidth    = presetSetting.WindowWidth;
            this.WindowCenter   = presetSetting.WindowCenter;

            // The same instance the caller passed in is kept, so OnOK's writes are visible to the
            // caller without any return value.
            this.PresetSetting = presetSetting;

            this.OKCommand     = new RelayCommand(p => OnOK());
            this.CancelCommand = new RelayCommand(p => { if (CloseDialog != null) CloseDialog(false); });
        }

        #endregion
        
        PresetSetting PresetSetting;

        /// <summary>
        /// All four values are copied before CloseDialog runs, so a caller reacting to true already
        /// sees the updated preset.
        /// </summary>
        private void OnOK()
        {
            PresetSetting.Name          = this.Name;
            PresetSetting.WindowWidth   = this.WindowWidth;
            PresetSetting.WindowCenter  = this.WindowCenter;
            PresetSetting.FunctionKey   = this.FunctionKey;

            if (CloseDialog != null) CloseDialog(true);
        }
        
        private RelayCommand      _OKCommand;
        public RelayCommand OKCommand
        {
        	get { return _OKCommand; }
        	set
			{
				if (ReferenceEquals(_OKCommand, value)) return;

				_OKCommand = value;

				NotifyPropertyChanged ("OKCommand");
			}
        }

        private RelayCommand    _CancelCommand;
        public RelayCommand CancelCommand
        {
        	get { return _CancelCommand; }
        	set
			{
				if (ReferenceEquals(_CancelCommand, value)) return;

				_CancelCommand = value;

				NotifyPropertyChanged ("CancelCommand");
			}
        }
    }
}
