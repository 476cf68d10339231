/*
 * Gives typed shapes for a device record from the registry lookup and for list entries sent by the
 * host. The NLMDevice classes nest under RootObject, which holds gudid.device with identifiers,
 * contacts, GMDN terms, storage conditions and sterilization, plus a list of productCodes. Their
 * lower-case property names mirror the JSON keys, so a serializer can map them by name. Members
 * typed object accept whatever the JSON holds there, including null. DeviceItem instead parses one
 * delimited text line into an IEN and a display name.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace RenbeLia.Models
{
	#region NLMDevice
	namespace NLMDevice
	{
		public class Identifier
		{
			public string deviceId { get; set; }
			public string deviceIdType { get; set; }
			public string deviceIdIssuingAgency { get; set; }
			public object containsDINumber { get; set; }
			public object pkgQuantity { get; set; }
			public object pkgDiscontinueDate { get; set; }
			public object pkgStatus { get; set; }
			public object pkgType { get; set; }
		}

		public class Identifiers
		{
			public List<Identifier> identifier { get; set; }
		}

		public class CustomerContact
		{
			public string phone { get; set; }
			public object phoneExtension { get; set; }
			public string email { get; set; }
		}

		public class Contacts
		{
			public List<CustomerContact> customerContact { get; set; }
		}

		public class Gmdn
		{
			public string gmdnPTName { get; set; }
			public string gmdnPTDefinition { get; set; }
		}

		public class GmdnTerms
		{
			public List<Gmdn> gmdn { get; set; }
		}

		public class FdaProductCode
		{
			public string productCode { get; set; }
			public string productCodeName { get; set; }
		}

		/// <summary>
		/// StorageHandlingHigh and StorageHandlingLow have the same shape, and value stays text, so
		/// any numeric comparison needs a parse first.
		/// </summary>
		public class StorageHandlingHigh
		{
			public string unit { get; set; }
			public string value { get; set; }
		}

		public class StorageHandlingLow
		{
			public string unit { get; set; }
			public string value { get; set; }
		}

		public class StorageHandling
		{
			public string storageHandlingType { get; set; }
			public StorageHandlingHigh storageHandlingHigh { get; set; }
			public StorageHandlingLow storageHandlingLow { get; set; }
			public string storageHandlingSpecialConditionText { get; set; }
		}

		public class EnvironmentalConditions
		{
			public List<StorageHandling> storageHandling { get; set; }
		}

		public class Sterilization
		{
			public bool deviceSterile { get; set; }
			public bool sterilizationPriorToUse { get; set; }
			public object methodTypes { get; set; }
		}

		public class Device
		{
			public string publicDeviceRecordKey { get; set; }
			public string publicVersionStatus { get; set; }
			public string deviceRecordStatus { get; set; }
			public int publicVersionNumber { get; set; }
			public DateTime publicVersionDate { get; set; }
			public DateTime devicePublishDate { get; set; }
			public object deviceCommDistributionEndDate { get; set; }
			public string deviceCommDistributionStatus { get; set; }
			public Identifiers identifiers { get; set; }
			public string brandName { get; set; }
			public string versionModelNumber { get; set; }
			public string catalogNumber { get; set; }
			public string dunsNumber { get; set; }
			public string companyName { get; set; }
			/// <summary>
			/// Missing keys leave DateTime.MinValue and 0 in these non-nullable fields, and an
			/// explicit null cannot fit them. deviceCount is an int here while the summary keeps
			/// Device_Count as a string, so copying it across needs a conversion.
			/// </summary>
			public int deviceCount { get; set; }
			public string deviceDescription { get; set; }
			public bool DMExempt { get; set; }
			public bool premarketExempt { get; set; }
			public bool deviceHCTP { get; set; }
			public bool deviceKit { get; set; }
			public bool deviceCombinationProduct { get; set; }
			public bool singleUse { get; set; }
			public bool lotBatch { get; set; }
			public bool serialNumber { get; set; }
			public bool manufacturingDate { get; set; }
			public bool expirationDate { get; set; }
			public bool donationIdNumber { get; set; }
			public bool labeledContainsNRL { get; set; }
			public bool labeledNoNRL { get; set; }
			public string MRISafetyStatus { get; set; }
			public bool rx { get; set; }
			public bool otc { get; set; }
			public Contacts contacts { get; set; }
			public GmdnTerms gmdnTerms { get; set; }
			public object deviceSizes { get; set; }
			public EnvironmentalConditions environmentalConditions { get; set; }
			public Sterilization sterilization { get; set; }
		}

		public class Gudid
		{
			public Device device { get; set; }
		}

		public class ProductCode
		{
			public string productCode { get; set; }
			public object physicalState { get; set; }
			public string deviceClass { get; set; }
			public string thirdPartyFlag { get; set; }
			public string definition { get; set; }
			public string submissionTypeID { get; set; }
			public string reviewPanel { get; set; }
			public string gmpExemptFlag { get; set; }
			public object technicalMethod { get; set; }
			public object reviewCode { get; set; }
			public string lifeSustainSupportFlag { get; set; }
			public object unclassifiedReason { get; set; }
			public string implantFlag { get; set; }
			public object targetArea { get; set; }
			public object regulationNumber { get; set; }
			public string deviceName { get; set; }
			public object medicalSpecialty { get; set; }
		}

		/// <summary>
		/// Top of the parsed response, where gudid.device carries the device record and
		/// productCodes can list several codes, each with its own deviceClass and deviceName.
		/// </summary>
		public class RootObject
		{
			public Gudid gudid { get; set; }
			public List<ProductCode> productCodes { get; set; }
		}
	}
	#endregion NLMDevice

	#region RPCClasses
	public class DeviceItem
	{
		private int ien;
		private string displayName;

		public int IEN { get => ien; set => ien = value; }
		public string DisplayName { get => displayName; set => displayName = value; }
		/// <summary>
		/// Takes piece 1 of s as the IEN and piece 2 as the display name, with MFunctions.U as the
		/// separator. For a line whose pieces are 42 and Pacemaker, IEN becomes 42 and DisplayName
		/// becomes Pacemaker. int.Parse throws FormatException when piece 1 is empty or not an
		/// integer, and OverflowException when it is beyond int range.
		/// </summary>
		public DeviceItem(string s)
		{
			this.ien = int.Parse(MSC.VC.Common.MFunctions.Piece(s, MSC.VC.Common.MFunctions.U, 1));
			this.displayName = MSC.VC.Common.MFunctions.Piece(s, MSC.VC.Common.MFunctions.U, 2);
		}
		/// <summary>
		/// Leaves IEN at 0 and DisplayName null for callers that set the properties themselves.
		/// </summary>
		public DeviceItem() { }
		/// <summary>
		/// Wraps the parsing constructor as a method, so it can be passed as a converter, for
		/// example to List.ConvertAll, to build items from many lines.
		/// </summary>
		public static DeviceItem GetDeviceItem(string data) => new DeviceItem(data);
	}
	#endregion RPCClasses
}
