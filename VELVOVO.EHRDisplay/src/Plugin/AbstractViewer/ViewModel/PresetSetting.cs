/*
 * Data holders for window/level presets. ModalityPresetSettings groups the presets of one modality
 * in an observable list. PresetSetting holds one preset, which PresetEditViewModel edits in place.
 */
#region

using System.Collections.ObjectModel;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

#endregion

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
    internal class ModalityPresetSettings
    {
        public string                               Modality { get; set; }
        public ObservableCollection<PresetSetting>  Presets  { get; set; }
        /// <summary>
        /// Presets starts as an empty list, so callers can add to it at once.
        /// </summary>
        public  ModalityPresetSettings()
        {
            Presets = new ObservableCollection<PresetSetting>();
        }
    }

    internal class PresetSetting
    {
        public int      WindowWidth     { get; set; }
        public int      WindowCenter    { get; set; }
        public string   Name            { get; set; }
        public string   FunctionKey     { get; set; }

        /// <summary>
        /// Width and center start at 1. FunctionKey starts as "(None)", the same text as the first
        /// entry in PresetEditViewModel's list. Name stays null until set.
        /// </summary>
        public PresetSetting()
        {
            WindowWidth     = 1;    
            WindowCenter    = 1;
            FunctionKey     = "(None)";
        }
    }
}
