/*
 * Holds a numeric IEN with a name and a description, parsed from one delimited line by the string
 * constructor or by GetItem.
 */
namespace RenbeLia.Models
{
    using MSC.VC.Common;

    public class GeneralLookupItem
    {
        private ulong ien;
        private string desc;
        private string name;

        public ulong IEN
        {
            get
            {
                return this.ien;
            }
            set
            {
                this.ien = value;
            }
        }

        public string Desc
        {
            get
            {
                return this.desc;
            }
            set
            {
                this.desc = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }


        public GeneralLookupItem(string s)
        {
            // ulong.Parse throws when the first piece is empty, non-numeric, negative or beyond
            // ulong range, so one bad line fails the whole parse. Note that the name is piece 2
            // and the description is piece 3.
            this.ien = ulong.Parse(s.Piece(MFunctions.U, 1));
            this.name = s.Piece(MFunctions.U, 2);
            this.desc = s.Piece(MFunctions.U, 3);
        }

        public GeneralLookupItem()
        {
        }

        public static GeneralLookupItem GetItem(string data)
        {
            return new GeneralLookupItem(data);
        }
    }
}
