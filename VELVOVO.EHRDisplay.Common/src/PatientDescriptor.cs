using System.Runtime.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
	[DataContract()]
	public class PatientDescriptor
	{
		[DataMember]
		public string PatientName { get; set; }
		[DataMember]
		public string PatientDOB { get; set; }
		[DataMember]
		public string PatientSex { get; set; }
		[DataMember]
		public string PatientID { get; set; }

	}
}
