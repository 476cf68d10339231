/*
 * Data contract for a user session. It holds a status code and text, a warning string, the
 * username, domain and password used for the image server, and a list of security keys. No field
 * is initialised, so every string and the SecurityKeys list stay null until they are set or
 * deserialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
	[DataContract()]
	public class SessionDescriptor
	{
		#region Status Info

		/// <summary>
		/// Gets And Sets StatusCode.
		/// </summary>
		[DataMember]
		public string StatusCode
		{
			// Kept as a string, so any comparison of codes is a text comparison.
			get { return statusCode; }
			set { statusCode = value; }
		}

		/// <summary>
		/// Gets And Sets StatusText.
		/// </summary>
		[DataMember]
		public string StatusText
		{
			get { return statusText; }
			set { statusText = value; }
		}

		/// <summary>
		/// Gets And Sets MammoWarning.
		/// </summary>
		[DataMember]
		public string MammoWarning
		{
			get { return mammoWarning; }
			set { mammoWarning = value; }
		}

		#endregion
		
		#region ImageServer Session Information

		/// <summary>
		/// Gets and Sets the image server user name to use.
		/// </summary>
		[DataMember]
		public string ImageServerUsername
		{
			get { return imageServerUsername; }
			set { imageServerUsername = value; }
		}

		/// <summary>
		/// Gets and Sets the Image Server's Domain Name.
		/// </summary>
		[DataMember]
		public string ImageServerDomainName
		{
			get { return imageServerDomainName; }
			set { imageServerDomainName = value; }
		}

		/// <summary>
		/// Gets and Sets the image server password to use.
		/// </summary>
		[DataMember]
		public string ImageServerPassword
		{
			get { return imageServerPassword; }
			set { imageServerPassword = value; }
		}
				
		/// <summary>
		/// Gets or Sets List of Security Keys
		/// </summary>
		[DataMember]
		public List<string> SecurityKeys
		{
			// Returns the stored list itself rather than a copy, so changes made through the
			// getter are seen by every holder of this descriptor.
			get { return this.securityKeys; }
			set { this.securityKeys = value; }
		}

		#endregion

		#region Data

		string statusCode;
		string statusText;
		string mammoWarning;

		string imageServerUsername;
		string imageServerDomainName;
		string imageServerPassword;

		List<string> securityKeys;
		
		#endregion
	}
}
