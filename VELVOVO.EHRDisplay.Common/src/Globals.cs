/*
 * Values shared by the plug-in and the viewer: the process's trace-logging switch, the modalities
 * that have display-set settings ("Default" first, used for any other modality) and the parameter
 * labels under which the common and the per-workstation settings are stored on the server.
 */
using System;

namespace VELVOVO.EHRDisplay.Common
{
	public static class Globals
	{
		public static readonly string[] Modalities = { "Default", "CR", "CT", "DX", "MG", "MR", "NM", "OT", "PT", "RF", "US", "XA" };

		public static bool IsLoggingEnabled { get; set; }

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
