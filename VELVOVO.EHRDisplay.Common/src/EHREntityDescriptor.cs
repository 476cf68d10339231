/*
 * Bundles what the viewer holds for one health record entity: session and patient data, its type,
 * display name and status, the images and series it contains, and its identifiers. As a data
 * contract, every property marked DataMember is written when the entity is serialized. Each new
 * instance takes a process-unique Id from a shared counter.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

namespace VELVOVO.EHRDisplay.Common
{
	[DataContract()]
	public class EHREntityDescriptor
	{
		/// <summary>
		/// Shared by all instances and starting at 0, so the first instance built gets Id 1 and the
		/// second gets 2.
		/// </summary>
		private static int Counter = 0;

		/// <summary>
		/// Interlocked.Increment keeps ids distinct when instances are built on several threads at
		/// once. DataContractSerializer does not run this constructor, so a deserialized instance
		/// takes its Id from the data and does not advance Counter.
		/// </summary>
		public EHREntityDescriptor()
		{
			// Obtain a Unique Id for this entity.
			Id = Interlocked.Increment(ref Counter);
		}

		#region Properties

		[DataMember]
		public SessionDescriptor SessionDescriptor
		{
			get { return sessionDescriptor; }
			set { sessionDescriptor = value; }
		}

		[DataMember]
		public PatientDescriptor PatientDescriptor
		{
			get { return patientDescriptor; }
			set { patientDescriptor = value; }
		}

		/// <summary>
		/// Gets and Sets EntityType
		/// </summary>
		[DataMember]
		public EHREntityType EntityType
		{
			get { return entityType; }
			set { entityType = value; }
		}

		[DataMember]
		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		[DataMember]
		public string Status
		{
			get { return status; }
			set { status = value; }
		}

		/// <summary>
		/// Gets or Sets Image Collection
		/// </summary>
		[DataMember]
		public List<ImageDescriptor> ImageCollection
		{
			get { return imageCollection; }
			set { imageCollection = value; }
		}

		/// <summary>
		/// Gets or Sets Series Collection
		/// </summary>
		[DataMember]
		public List<SeriesDescriptor> SeriesCollection
		{
			get { return seriesCollection; }
			set { seriesCollection = value; }
		}

		/// <summary>
		/// Gets and Sets Id
		/// </summary>
		[DataMember]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// Gets and Sets UID
		/// </summary>
		[DataMember]
		public string UID
		{
			get { return uid; }
			set { uid = value; }
		}

		/// <summary>
		/// Gets and Sets ISIX Uris
		/// </summary>
		[DataMember]
		public ISIXDescriptor ISIXDescriptor
		{
			get { return isixDescriptor; }
			set { isixDescriptor = value; }
		}

		#endregion

		#region Data

		SessionDescriptor sessionDescriptor;
		PatientDescriptor patientDescriptor;
		EHREntityType entityType;
		string displayName;
		string status;
		List<ImageDescriptor> imageCollection;
		List<SeriesDescriptor> seriesCollection;
		int id;
		string uid;
		ISIXDescriptor isixDescriptor;

		#endregion
	}
}
