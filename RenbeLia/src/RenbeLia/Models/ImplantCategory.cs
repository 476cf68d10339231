/*
 * Builds an implant category from one delimited server line, splitting it into record number,
 * display name and subset name. The parameterless constructor instead allows an empty object to be
 * filled through the properties.
 */
using System;
using Newtonsoft.Json;
using MSC.VC.Common;

namespace RenbeLia.Models
{
    public class ImplantCategory
    {
        

        private int ien;
        public int IEN
        {
            get
            {
                return ien;
            }
            set
            {
                ien = value;
            }
        }

        private string displayName;

		public string DisplayName
		{
			get
			{
				return displayName;
			}
			set
			{
				displayName = value;
			}
		}

		private string dtsSubsetName;
		public string DTSSubsetName
		{
			get
			{
				return dtsSubsetName;
			}
			set
			{
				dtsSubsetName = value;
			}
		}




        public ImplantCategory(string s)
        {
            // Int32.Parse throws if the first field is empty or not a whole number, so a malformed
            // line fails construction instead of giving IEN zero.
            this.ien = Int32.Parse(MFunctions.Piece(s, MFunctions.U, 1));
            this.displayName = MFunctions.Piece(s, MFunctions.U, 2);
            this.dtsSubsetName = MFunctions.Piece(s, MFunctions.U, 3);
        }

        public ImplantCategory() { }

        /// <summary>
        /// Wraps the parsing constructor, so it fails on the same inputs.
        /// </summary>
        public static ImplantCategory GetDeviceCategory(string data)
        {
            return new ImplantCategory(data);
        }
    }
}
