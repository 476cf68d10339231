/*
 * Builds an exam's layout rules from stored settings keyed by the modality of its image sets. The
 * first set with a non-empty modality picks the modality. When that modality isn't listed in
 * Globals.Modalities it falls back to "Default", and the resulting name is spliced into every
 * settings key.
 */
using System.Collections.Generic;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.RadCore.Net
{
    public class HangingProtocol
    {
        internal RadCoreLib.hangingProtocol InternalObject { get; private set; }

        public HangingProtocol(List<ImageSet> ImageSetList)
        {
            string modality = null;
            // The first non-empty modality wins: sets with modalities "", "CT" and "MR" give "CT".
            foreach (ImageSet imageset in ImageSetList)
            {
                if (!string.IsNullOrEmpty(imageset.SeriesDescriptor.Modality))
                {
                    modality = imageset.SeriesDescriptor.Modality;
                    break;
                }
            }

            if (string.IsNullOrEmpty(modality))
                return;

            // If no display settings exist for modality value then use 'Default' 
            if (System.Array.IndexOf(Globals.Modalities, modality) == -1)
            {
                modality = "Default";
            }

            Settings settings = Settings.Instance;
            InternalObject = new RadCoreLib.hangingProtocolClass();
            InternalObject.ImageBoxRows = settings.GetIntValue(string.Format("DisplaySets.{0}.ImageBox.Rows", modality), 3);
            InternalObject.ImageBoxColumns = settings.GetIntValue(string.Format("DisplaySets.{0}.ImageBox.Columns", modality), 3);
            InternalObject.MinVirtualMemory = settings.GetIntValue("Memory.MinVirtualMemoryLevel", 3);

            int boolval = settings.GetIntValue(string.Format("DisplaySets.{0}.CreateSeriesDisplaySets", modality), -1);
            // The fallback is -1, so this flag is on for any positive value or -1 and off for 0 or
            // other negatives. The three flags below are on only for positive values.
            InternalObject.CreateSeriesDisplaySets = (boolval > 0) || (boolval == -1);

            boolval = settings.GetIntValue(string.Format("DisplaySets.{0}.CreateSingleImageDisplaySets", modality), -1);
            InternalObject.CreateSingleImageDisplaySets = (boolval > 0);

            boolval = settings.GetIntValue(string.Format("DisplaySets.{0}.CreateAllImagesDisplaySet", modality), -1);
            InternalObject.CreateAllImagesDisplaySet = (boolval > 0);

            boolval = settings.GetIntValue(string.Format("DisplaySets.{0}.AutoLoadDisplaySet", modality), -1);
            InternalObject.AutoLoadDisplaySet = (boolval > 0);
        }
    }
}
