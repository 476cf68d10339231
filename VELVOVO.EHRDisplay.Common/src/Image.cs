/*
 * One image of a parsed series, with the identifiers, dates, URIs and DICOM numbers that
 * StudyParser copies from either study layout.
 */
namespace VELVOVO.EHRDisplay.Common
{
	public class Image
	{
		public string SeriesNumber { get; set; }

		public string ImageId { get; set; }

		public string Description { get; set; }

		public int InstanceNumber { get; set; }

		public int NumberOfFrames { get; set; }

		public string CaptureDate { get; set; }

		public string DocumentDate { get; set; }

		public string ImageType { get; set; }

		public string DiagnosticImageUri { get; set; }

		public string ReferenceImageUri { get; set; }

		public string ThumbnailImageUri { get; set; }

		public int DicomImageNumber { get; set; }

		public int DicomSequenceNumber { get; set; }

		public bool Sensitive { get; set; }
	}
}
