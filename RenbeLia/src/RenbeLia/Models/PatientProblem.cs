/*
 * Builds a patient problem from one delimited server string: the constructor takes IEN, name, ICD
 * code, concept and onset date by position, and GetPatientProblem is a factory over that
 * constructor.
 */
using System;
using static MSC.VC.Common.MFunctions;

namespace RenbeLia.Models
{
    internal class PatientProblem
    {
        private UInt32 ien;
        private string problemName;
        private string icdCode;
        private string conceptCT;
        private string onsetDate;
        private string displayName;

        public UInt32 IEN { get => ien; set => ien = value; }

        public string ProblemName { get => problemName; set => problemName = value; }

        public string ICDCode { get => icdCode; set => icdCode = value; }

        public string ConceptCT { get => conceptCT; set => conceptCT = value; }

        public string OnsetDate { get => onsetDate; set => onsetDate = value; }

        /// <summary>
        /// Name and onset date joined by one space. An empty onset leaves a trailing space, so
        /// "Asthma" becomes "Asthma ".
        /// </summary>
        public string DisplayName => problemName + " " + onsetDate;

        public PatientProblem(string s)
        {
            // UInt32.Parse throws if the first piece is empty, not numeric or above 4294967295, so
            // a bad row stops construction.
            ien = UInt32.Parse(Piece(s, U, 1));
            problemName = Piece(s, U, 2);
            icdCode = StringExtensions.Piece(s, U, 3);
            conceptCT = StringExtensions.Piece(s, U, 4);
            onsetDate = StringExtensions.Piece(s, U, 5);
        }

        public PatientProblem() { }

        public static PatientProblem GetPatientProblem(string data)
        {
            return new PatientProblem(data);
        }
    }
}
