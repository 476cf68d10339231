/*
 * Names the options for a REST request: the data format, the content-type header values, the HTTP
 * verb, and the credential technique and type.
 */
using Newtonsoft.Json.Linq;
using System.Net;

namespace RenbeLia.Models
{
	public enum dataType
	{
		JSON,
		XML
	}

	public static class contentType
	{
		#region Constants
		public const string urlencoded = "application/x-www-form-urlencoded";
		public const string json = "application/json";
		#endregion Constants
	}

	public enum httpAction
	{
		GET,
		POST,
		PUT,
		DELETE
	}

	public enum authenticationTechnique
	{
		NetworkCredential
	}

	public enum authenticationType
	{
		Basic,
		NTLM
	}
}
