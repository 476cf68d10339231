/*
 * Turns XML study descriptions into Study, Series and Image objects from one of two layouts: a
 * single study under the root, read by ParseStudyByHydra, or a studies list, read by
 * ParseStudyByCprs. Both walk serieses and then images, copying element text into properties and
 * giving each Series the study id and each Image its series number. Required elements are read
 * through Element(...).Value, so a missing one throws NullReferenceException. Numeric and boolean
 * fields go through GetSafeInt and GetSafeBool, which fall back to 0 or false. XDocument.Parse
 * throws XmlException on malformed text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace VELVOVO.EHRDisplay.Common
{
    public class StudyParser
    {
        /// <summary>
        /// Reads one study whose fields sit directly under the document root, whatever that root is
        /// named.
        /// </summary>
        public static Study ParseStudyByHydra(string text)
        {
            var study = new Study();
            var doc = XDocument.Parse(text);
            var root = doc.Root;

            // studyId, procedureDate, description, patientIcn and patientName must all exist under
            // the root.
            study.StudyId = root.Element("studyId").Value;
            study.DateTime = root.Element("procedureDate").Value;
            study.Procedure = root.Element("description").Value;
            int iImageCount = 0;
            // An empty or non-numeric imageCount leaves iImageCount at 0, because TryParse writes
            // 0 on failure.
            int.TryParse(root.Element("imageCount").Value, out iImageCount);

            study.ImageCount = iImageCount;
            study.PatientICN = root.Element("patientIcn").Value;
            // Patient is built from the ICN and name only; no other Patient fields are set here.
            study.Patient = new Patient() { ICN = study.PatientICN };
            study.Patient.FullName = root.Element("patientName").Value;

            study.Series = new List<Series>();
            foreach (var xSeries in root.Element("serieses").Elements())
            {
                var series = new Series() { StudyId = study.StudyId }; //Duplicate value, but it can be easily accessed.
                series.Description = null;
                series.SeriesInstanceUID = xSeries.Element("seriesUid").Value;
                series.SeriesNumber = xSeries.Element("seriesNumber").Value;
                // imageType is read from the study root, so every series gets the same value.
                series.ImageType = root.Element("imageType").Value;
                series.Modality = xSeries.Element("modality").Value;
                // Reset before reuse; TryParse overwrites it in any case, giving 0 when parsing
                // fails.
                iImageCount = 0;
                int.TryParse(xSeries.Element("imageCount").Value, out iImageCount);
                series.ImageCount = iImageCount;
                series.Images = new List<Image>();
                foreach (var xImage in xSeries.Element("images").Elements())
                {
                    Image image = new Image() { SeriesNumber = series.SeriesNumber };
                    image.ImageId = xImage.Element("imageId").Value;
                    image.Description = xImage.Element("description").Value;
                    // imageNumber and numberOfFrames may be missing, and GetSafeInt then gives 0.
                    image.InstanceNumber = GetSafeInt(xImage, "imageNumber");
                    image.NumberOfFrames = GetSafeInt(xImage, "numberOfFrames");

                    series.Images.Add(image);
                }

                study.Series.Add(series);
            }

            // Derived from the series actually read: three series elements give 3, whatever count
            // the XML states.
            study.SeriesCount = study.Series.Count;

            return study;
        }

        /// <summary>
        /// Reads the CPRS layout, a studies root with one element per study, each holding its own
        /// serieses.
        /// </summary>
        public static Study ParseStudyByCprs(string text)
        {
            // If studies has no children, this empty Study is the one returned.
            var study = new Study();
            var doc = XDocument.Parse(text);

            foreach (var xStudy in doc.Element("studies").Elements())
            {
                // A fresh Study for each element, so fields from one element never carry into the
                // next.
                study = new Study();

                study.CaptureDate = xStudy.Element("captureDate").Value;
                study.CapturedBy = xStudy.Element("capturedBy").Value;
                study.Description = xStudy.Element("description").Value;
                study.Event = xStudy.Element("event").Value;
                study.FirstImageId = xStudy.Element("firstImageId").Value;
                study.Package = xStudy.Element("package").Value;
                study.Type = xStudy.Element("type").Value;
                study.NoteTitle = xStudy.Element("noteTitle").Value;
                study.Origin = xStudy.Element("origin").Value;
                study.PatientICN = xStudy.Element("patientId").Value;
                study.Patient = new Patient() { ICN = study.PatientICN };
                study.Patient.FullName = xStudy.Element("patientName").Value;
                study.ProcedureDate = xStudy.Element("procedureDate").Value;
                study.Procedure = xStudy.Element("procedureDescription").Value;
                study.SiteAbbreviation = xStudy.Element("siteAbbreviation").Value;
                study.SiteName = xStudy.Element("siteName").Value;
                study.SiteNumber = xStudy.Element("siteNumber").Value;
                study.SpecialtyDescription = xStudy.Element("specialtyDescription").Value;
                study.StudyClass = xStudy.Element("studyClass").Value;
                study.StudyId = xStudy.Element("studyId").Value;
                study.StudyPackage = xStudy.Element("studyPackage").Value;
                study.StudyType = xStudy.Element("studyType").Value;
                // imageCount and sensitive may be absent and then default to 0 and false;
                // sensitive becomes true only for text bool.TryParse accepts, such as "true" or
                // "True".
                study.ImageCount = GetSafeInt(xStudy, "imageCount");
                study.Sensitive = GetSafeBool(xStudy, "sensitive");
            
                //This is thumbnail image
                var xFirstImage = xStudy.Element("firstImage");
                // firstImage is optional and ThumbnailImage stays null without it, but when it is
                // present all of its string children must exist.
                if (xFirstImage != null)
                {
                    if (study.ThumbnailImage == null)
                    {
                        study.ThumbnailImage = new FirstImage();
                    }
                    
                    study.ThumbnailImage.CaptureDate = xFirstImage.Element("captureDate").Value;
                    study.ThumbnailImage.Description = xFirstImage.Element("description").Value;
                    study.ThumbnailImage.DiagnosticImageUri = xFirstImage.Element("diagnosticImageUri").Value;
                    study.ThumbnailImage.DocumentDate = xFirstImage.Element("documentDate").Value;
                    study.ThumbnailImage.ImageId = xFirstImage.Element("imageId").Value;
                    study.ThumbnailImage.ImageType = xFirstImage.Element("imageType").Value;
                    study.ThumbnailImage.ReferenceImageUri = xFirstImage.Element("referenceImageUri").Value;
                    study.ThumbnailImage.ThumbnailImageUri = xFirstImage.Element("thumbnailImageUri").Value;
                    study.ThumbnailImage.DicomImageNumber = GetSafeInt(xFirstImage, "dicomImageNumber");
                    study.ThumbnailImage.DicomSequenceNumber = GetSafeInt(xFirstImage, "dicomSequenceNumber");
                    study.ThumbnailImage.Sensitive = GetSafeBool(xFirstImage, "sensitive");
                }

                study.Series = new List<Series>();
                foreach (var xSeries in xStudy.Element("serieses").Elements())
                {
                    var series = new Series() { StudyId = study.StudyId }; //Duplicate value, but it can be easily accessed.
                    series.SeriesInstanceUID = xSeries.Element("seriesUid").Value;
                    series.SeriesNumber = xSeries.Element("seriesNumber").Value;
                    series.Modality = xSeries.Element("modality").Value;
                    
                    // This layout carries no series description or image type, so both are left
                    // null.
                    series.Description = null;
                    series.ImageType = null;
                    series.ImageCount = study.ImageCount; //Because, both Image Count is the same and matching it to the series object for the consistent accessiblity. 
                    
                    series.Images = new List<Image>();
                    foreach (var xImage in xSeries.Element("images").Elements())
                    {
                        Image image = new Image() { SeriesNumber = series.SeriesNumber };
                        image.CaptureDate = xImage.Element("captureDate").Value;
                        image.Description = xImage.Element("description").Value;
                        image.DiagnosticImageUri = xImage.Element("diagnosticImageUri").Value;
                        image.DicomImageNumber = GetSafeInt(xImage, "dicomImageNumber");
                        image.DicomSequenceNumber = GetSafeInt(xImage, "dicomSequenceNumber");
                        // InstanceNumber is copied from dicomSequenceNumber, so it is 0 when that
                        // element is missing or non-numeric.
                        image.InstanceNumber = image.DicomSequenceNumber;
                        image.DocumentDate = xImage.Element("documentDate").Value;
                        image.ImageId = xImage.Element("imageId").Value;
                        image.ImageType = xImage.Element("imageType").Value;
                        image.ReferenceImageUri = xImage.Element("referenceImageUri").Value;
                        image.Sensitive = GetSafeBool(xImage, "sensitive");
                        image.ThumbnailImageUri = xImage.Element("thumbnailImageUri").Value;
                    
                        series.Images.Add(image);
                    }

                    study.Series.Add(series);
                }

                // Counted for each study after its series loop, as in the Hydra parser.
                study.SeriesCount = study.Series.Count;
            }

            return study;
        }

        #region Helper functions

        /// <summary>
        /// Returns defaultValue when the child is missing. When the child is present, the result is
        /// whatever TryParse gives, so unparseable text yields 0 rather than defaultValue: "12"
        /// gives 12 and "abc" gives 0.
        /// </summary>
        private static int GetSafeInt(XElement xElement, string xName, int defaultValue = 0)
        {
            var value = xElement.Element(xName);
            if (value != null)
            {
                int output = defaultValue;
                int.TryParse(value.Value, out output);
                return output;
            }
            
            return defaultValue;
        }
        
        /// <summary>
        /// A missing child, or text TryParse rejects such as "1" or "yes", gives false; "true" in
        /// any letter case gives true.
        /// </summary>
        private static bool GetSafeBool(XElement xElement, string xName)
        {
            var value = xElement.Element(xName);
            if (value != null)
            {
                bool boolValue = false;
                bool.TryParse(value.Value, out boolValue);
                return boolValue;
            }

            return false;
        }
        #endregion
    }
}
