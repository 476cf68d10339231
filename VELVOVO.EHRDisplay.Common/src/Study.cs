/*
 * Holds one imaging study: identifiers, patient, counts and its list of Series, plus a second
 * group of descriptive fields filled from the CPRS layout. StudyParser fills these properties, and
 * nothing here computes or checks them.
 */
using System;
using System.Collections.Generic;

namespace VELVOVO.EHRDisplay.Common
{
    public class Study
    {
        public string StudyId { get; set; }
        public string DateTime { get; set; }
        public string Procedure { get; set; }
        /// <summary>
        /// Zero when the element's text is not a whole number, because the parser reads it with
        /// TryParse.
        /// </summary>
        public int ImageCount { get; set; }
        public string PatientDFN { get; set; }
        public string PatientICN { get; set; }
        public Patient Patient { get; set; }

        /// <summary>
        /// Set by the parser to the number of Series actually read, not taken from the XML.
        /// </summary>
        public int SeriesCount { get; set; }
        
        public List<Series> Series { get; set; }

        #region Used by CPRS GUI

        public string CaptureDate { get; set; }
        public string CapturedBy { get; set; }
        public string Description { get; set; }
        public string Event { get; set; }
        /// <summary>
        /// Stays null unless the description has a firstImage element.
        /// </summary>
        public FirstImage ThumbnailImage { get; set; }
        public string FirstImageId { get; set; }
        public string Package { get; set; }
        public string Type { get; set; }
        public string NoteTitle { get; set; }
        public string Origin { get; set; }  //oi/non-oi
        public string ProcedureDate { get; set; }
        public bool Sensitive { get; set; }
        public string SiteAbbreviation { get; set; }
        public string SiteName { get; set; }
        public string SiteNumber { get; set; }
        public string SpecialtyDescription { get; set; }
        public string StudyClass { get; set; }
        public string StudyPackage { get; set; }
        public string StudyType { get; set; }

        #endregion
    }
}
