/*
 * Single shared holder of version options: the plugin version text and flags for forcing a viewer
 * install and for checking the viewer version. The private constructor turns checking on by
 * default.
 */
using System;

namespace VELVOVO.EHRDisplay.Common
{
	public sealed class Version
	{
		#region fields

		static volatile Version instance;
		static object syncRoot = new Object ();

		#endregion

		#region ctor

		Version ()
		{
			CheckViewerVersion = true;
		}

		#endregion

		#region public properties

		public string PluginVersion { get; set; }

		public bool ForceViewerInstall { get; set; }

		public bool CheckViewerVersion { get; set; }

		public static Version Instance {
			get {
				if (instance == null) {
					lock (syncRoot) {
						if (instance == null)
							instance = new Version ();
					}
				}
				return instance;
			}
		}

		#endregion
	}
}
