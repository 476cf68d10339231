/*
 * Tracks open network-share connections by path, one UNCAccess per path. Add connects only for a
 * new path. It returns false when the path is already present or when connecting fails or throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVOVO.EHRDisplay.Common
{
	// reference: http://www.codeproject.com/Tips/141577/Wrap-an-UNC-path-connection-in-a-using-block

	public class UNCAccessMgr : Dictionary<string, UNCAccess>
	{
		public bool Add (string UNCPath, string username, string domain, string password)
		{
			try {
				if (!HasUNCPath (UNCPath)) {
					UNCAccess access = new UNCAccess ();
					if (!access.NetUse (UNCPath, username, domain, password)) {
						GC.SuppressFinalize (access);
						return false;
					}
					base.Add (UNCPath, access);
					return true;
				}
			} catch (Exception) {
			}
			return false;
		}

		public bool HasUNCPath (string UNCPath)
		{
			return this.ContainsKey (UNCPath);
		}

		public bool Disconnect (string UNCPath)
		{
			if (!HasUNCPath (UNCPath))
				return false;
			// The entry is dropped, so a later Add connects again.
			bool result = this [UNCPath].NetUseDelete ();
			Remove (UNCPath);
			return result;
		}

		public void DisconnectAll ()
		{
			if (Count > 0) {
				// Keys are copied to a list first so that Disconnect works over a snapshot. Clear
				// then drops every entry, even those whose disconnect returned false.
				Keys.ToList ().ForEach (item => {
					Disconnect (item);
				});
				Clear ();
			}
		}
	}
}
