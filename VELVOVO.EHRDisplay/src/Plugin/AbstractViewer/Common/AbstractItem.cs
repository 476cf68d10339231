/*
 * Builds the thumbnail entry for one series or report from its first image. Labels come from the
 * series description and, for radiology reports, an image count. Loading connects the image server
 * to the first image's abstract and image paths, chooses a thumbnail or icon, then disconnects.
 * Any exception is logged, disconnects too and leaves the thumbnail unset.
 */
using System;
using System.IO;
using VELVOVO.EHRDisplay.Common;
using System.Windows.Media.Imaging;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.Common
{
	public class AbstractItem
	{
		public AbstractItem (SeriesDescriptor series)
		{
			if (series.ImageCollection != null && series.ImageCollection.Count > 0) {
				ImagePath = series.ImageCollection [0].AbstractFilePath;
				Restricted = series.ImageCollection [0].Restricted;
			}

			UpperLabel = series.SeriesDescription;

			if (series.EntityType == EHREntityType.RadiologyReport) {
				if (series.ImageCollection != null && series.ImageCollection.Count > 0)
					LowerLabel = string.Format ("1/{0}", series.ImageCollection.Count);
			}

			try {
				if (ImagePath != null) {
					Logger.Write ("Loading abstract...");
					Logger.WriteTrace ("Loading abstract {0}", ImagePath);
					ImageServer.Instance.Connect (ImagePath);
					ImageServer.Instance.Connect (series.ImageCollection [0].ImageFilePath);

					// The branches are tried in order. An existing abstract file gives a real
					// thumbnail. Otherwise, names containing magpdf.bmp or maghtml.bmp pick the
					// PDF or report icon, and a .dcm image path also gets the report icon. When
					// none of these match, ThumbnailImage stays null.
					if (File.Exists (ImagePath)) {
						ThumbnailImage = ThumbnailMaker.Create (ImagePath);
					} else if (ImagePath.ToLower ().Contains ("magpdf.bmp")) {
						ThumbnailImage = ThumbnailMaker.CreateIcon (Resources.pdficon);
					} else if (ImagePath.ToLower ().Contains ("maghtml.bmp")) {
						ThumbnailImage = ThumbnailMaker.CreateIcon (Resources.reporticon);
					}
					else if(series.ImageCollection [0].ImageFilePath.ToLower().EndsWith(".dcm")) 
					{
						ThumbnailImage = ThumbnailMaker.CreateIcon (Resources.reporticon);
					}
					ImageServer.Instance.Disconnect ();
				}
			} catch (Exception exc) {
				Logger.Write ("Failed to load abstract file. {0}", exc.Message);
				ImageServer.Instance.Disconnect ();
			}
		}

		public string UpperLabel { get; set; }

		public string LowerLabel { get; set; }

		public BitmapImage ThumbnailImage { get; set; }

		public string ImagePath { get; set; }

		public bool Restricted { get; set; }
	}
}
