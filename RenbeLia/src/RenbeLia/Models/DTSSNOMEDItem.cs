/*
 * Holds one terminology entry with four text fields parsed from a single delimited line. The
 * string constructor and GetDTSSNOMEDItem read pieces 1 to 4, and RecordData writes them back in
 * the same order, so a parsed item can be turned back into a line.
 */
namespace RenbeLia.Models
{
    using MSC.VC.Common;
    using System;

    public class DTSSNOMEDItem
    {
        private string sctCode;
        private string dtCode;
        private string descText;
        private string userFriendlyText;

        public string SCTCode
        {
            get
            {
                return this.sctCode;
            }
            set
            {
                this.sctCode = value;
            }
        }

        public string DTCode
        {
            get
            {
                return this.dtCode;
            }
            set
            {
                this.dtCode = value;
            }
        }

        public string DescText
        {
            get
            {
                return this.descText;
            }
            set
            {
                this.descText = value;
            }
        }

        public string EasyText
        {
            get
            {
                return this.userFriendlyText;
            }
            set
            {
                this.userFriendlyText = value;
            }
        }

        public string RecordData
        {
            get
            {
                // The order is DTCode, SCTCode, DescText, EasyText, matching the pieces the string
                // constructor reads. After parsing a line with an empty fourth piece, the rebuilt
                // line carries DescText in that position instead.
                return this.dtCode + MFunctions.U + this.sctCode + MFunctions.U + this.descText + MFunctions.U + this.userFriendlyText;
            }
        }


        public DTSSNOMEDItem()
        {
        }

        public DTSSNOMEDItem(string s)
        {
            this.dtCode = s.Piece(MFunctions.U, 1);
            this.sctCode = s.Piece(MFunctions.U, 2);
            this.descText = s.Piece(MFunctions.U, 3);
            this.userFriendlyText = s.Piece(MFunctions.U, 4);
            // An empty fourth piece falls back to the description, so EasyText is empty only when
            // DescText is empty too.
            if (String.IsNullOrEmpty(this.userFriendlyText))
            {
                this.userFriendlyText = this.descText;
            }
        }

        public static DTSSNOMEDItem GetDTSSNOMEDItem(string data)
        {
            return new DTSSNOMEDItem(data);
        }
    }
}
