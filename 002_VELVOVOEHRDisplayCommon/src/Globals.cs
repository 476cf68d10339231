/*
 * Values shared by the plug-in and the viewer: the trace-logging switch (kept in Settings, so it
 * travels to the viewer with the other settings), the modalities that have display-set settings
 * ("Default" first, used for any other modality) and the parameter labels under which the common
 * and the per-workstation settings are stored on the server.
 */
using System;

namespace VELVOVO.EHRDisplay.Common
{
	public static class Globals
	{
		public static readonly string[] Modalities = { "Default", "CR", "CT", "DX", "MG", "MR", "NM", "OT", "PT", "RF", "US", "XA" };

		public static bool IsLoggingEnabled
		{
			get { return Settings.Instance.GetBoolValue("General.Debug.EnableLogging", false); }
			set { Settings.Instance.SetBoolValue("General.Debug.EnableLogging", value); }
		}

		public static string GetCommonLabel()
		{
			return "EHRDisplay.Common";
		}

		public static string GetWorkstationLabel()
		{
			return "EHRDisplay." + Environment.MachineName;
		}
	}
}
