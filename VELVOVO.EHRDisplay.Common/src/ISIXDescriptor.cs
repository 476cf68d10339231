/*
 * The ISIX URIs an entity carries between processes as part of its data contract.
 */
using System.Runtime.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
	[DataContract]
	public class ISIXDescriptor
	{
	}
}
