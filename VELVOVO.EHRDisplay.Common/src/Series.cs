/*
 * Plain holder for one series' metadata and images; ImageCount is stored separately and is never
 * computed from Images.
 */
using System.Collections.Generic;

namespace VELVOVO.EHRDisplay.Common
{
	public class Series
	{
		
		public string Description { get; set; }
		
		public string SeriesInstanceUID { get; set; }

		public string SeriesNumber { get; set; }

		public int ImageCount { get; set; }

		public List<Image> Images { get; set; }

		public string StudyId { get; set; }

		public string ImageType { get; set; }

		public string Modality { get; set; }

	}
}
