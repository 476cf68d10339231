/*
 * Holds a procedure code parsed from a delimited server string whose piece order depends on the
 * code set. ICD rows put the IEN, code and description in different positions from all other code
 * sets. GetProcedure only forwards to the constructor.
 */
using System;
using static MSC.VC.Common.MFunctions;

namespace RenbeLia.Models
{
    public class Procedure
    {
        private UInt64 ien;
        private string desc;
        private string code;
        private Constants.CodeSet codeSet;

        public UInt64 IEN { get => ien; set => ien = value; }

        public string Desc { get => desc; set => desc = value; }

        public string Code { get => code; set => code = value; }

        public Constants.CodeSet CodeSet { get => codeSet; set => codeSet = value; }

        public Procedure(string s, Constants.CodeSet codeSet)
        {
            // For "5^C1^Knee" under ICD the IEN is 5, the code C1 and the description Knee. The
            // same values from any other code set arrive as "Knee^5^C1".
            if (codeSet == Constants.CodeSet.ICD)
            {
                //For ICD9/10 (n^code1^desc)
                ien = UInt64.Parse(StringExtensions.Piece(s, U, 1));
                code = StringExtensions.Piece(s, U, 2);
                desc = StringExtensions.Piece(s, U, 3);
                this.codeSet = codeSet;
            }
            else
            {
                //For all other encoders (desc^n^code)
                desc = StringExtensions.Piece(s, U, 1);
                // The IEN is the second piece here. A row in ICD order would put the code in this
                // position, and UInt64.Parse would throw unless that code is all digits.
                ien = UInt64.Parse(StringExtensions.Piece(s, U, 2));
                code = StringExtensions.Piece(s, U, 3);
                this.codeSet = codeSet;
            }
        }

        public Procedure() { }

        public static Procedure GetProcedure(string data, Constants.CodeSet codeSet)
        {
            return new Procedure(data, codeSet);
        }
    }
}
