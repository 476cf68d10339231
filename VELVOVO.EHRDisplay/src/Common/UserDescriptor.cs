/*
 * Plain holder for a user's DUZ and name.
 */
using System;

namespace VELVOVO.EHRDisplay.Common
{
	public class UserDescriptor
	{
		public String DUZ
		{
			get;
			set;
		}

		public String Name
		{
			get;
			set;
		}
	}
}
