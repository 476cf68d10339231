/*
 * Values shared across the implant forms: the UMLS key and its cached login ticket, the device
 * registry addresses (settings), the form modes, the procedure code sets, the report file and the
 * report types.
 */
using System;
using System.Configuration;

namespace RenbeLia
{
    public static class Constants
    {
        /// <summary>
        /// Read from the BEHOIMP UMLS API KEY parameter when the implant list opens.
        /// </summary>
        public static string UMLSAPIKey = string.Empty;
        /// <summary>
        /// Ticket-granting ticket URL of the last login and when it was obtained; reused for 7.5
        /// hours.
        /// </summary>
        public static string UMLS_TGT = string.Empty;
        public static DateTime UMLS_TGT_Assignment_Datetime = DateTime.MinValue;

        /// <summary>
        /// Device registry (device look-up and SNOMED codes) and its login service. Settings
        /// RenbeLia.GUDIDAddress and RenbeLia.UTSLoginAddress of the host's configuration; the
        /// defaults are the public services.
        /// </summary>
        public static string GUDIDAddress = ConfigurationManager.AppSettings["RenbeLia.GUDIDAddress"] ?? "https://accessgudid.nlm.nih.gov";
        public static string UTSLoginAddress = ConfigurationManager.AppSettings["RenbeLia.UTSLoginAddress"] ?? "https://utslogin.nlm.nih.gov";

        public enum viewEditMode
        {
            Add,
            Edit,
            View,
            ViewEdit
        }

        public enum CodeSet
        {
            NONE,
            CPT,
            ICD
        }

        public enum ReportType
        {
            Summary,
            Detailed
        }

        public enum tagEnum
        {
            None
        }

        public static class Files
        {
            /// <summary>
            /// The implant report stylesheet, shipped beside the assembly.
            /// </summary>
            public const string XSLIDLREPORT = "IDLReport.xsl";
        }
    }
}
