/*
 * Describes one image as a data contract: paths to its image, abstract and text files, the series
 * it belongs to, its number, a title and message, and a restricted flag. The three path properties
 * are plain strings, and nothing here checks that the files exist.
 */
using System.Runtime.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
	[DataContract()]
	public class ImageDescriptor
	{
		/// <summary>
		/// Gets and Sets ImageFilePath
		/// </summary>
		[DataMember]
		public string ImageFilePath
		{
			get { return imageFilePath; }
			set { imageFilePath = value; }
		}

		/// <summary>
		/// Gets and Sets AbstractFilePath
		/// </summary>
		[DataMember]
		public string AbstractFilePath
		{
			get { return abstractFilePath; }
			set { abstractFilePath = value; }
		}

		/// <summary>
		/// Gets and Sets TextFilePath
		/// </summary>
		[DataMember]
		public string TextFilePath
		{
			get { return textFilePath; }
			set { textFilePath = value; }
		}

		/// <summary>
		/// Gets or Sets Series Number
		/// </summary>
		[DataMember]
		public string SeriesNumber
		{
			// Kept as a string, like Series.SeriesNumber, so any matching compares text: "01" and
			// "1" differ.
			get { return seriesNumber; }
			set { seriesNumber = value; }
		}

		/// <summary>
		/// Gets or Sets ImageNumber
		/// </summary>
		[DataMember]
		public int ImageNumber
		{
			// An int that is 0 until it is set.
			get { return imageNumber; }
			set { imageNumber = value; }
		}


		/// <summary>
		/// Gets or Sets Title
		/// </summary>
		[DataMember]
		public string Title
		{
			get { return title; }
			set { title = value;  }
		}

		/// <summary>
		/// Gets or Sets message
		/// </summary>
		[DataMember]
		public string Message
		{
			get { return message; }
			set { message = value; }
		}

		/// <summary>
		/// Gets or Sets Restricted
		/// </summary>
		[DataMember]
		public bool Restricted
		{
			// False when never set, and also when deserialized data leaves this member out.
			get { return restricted; }
			set { restricted = value; }
		}

		#region Data

		string imageFilePath;
		string abstractFilePath;
		string textFilePath;
		string seriesNumber;
		int imageNumber;		
		string title;
		string message;
		bool restricted;

		#endregion
	}
}
