/*
 * Lists the kinds of health-record entity, marked so they serialize by member name in data
 * contracts.
 */
using System.Runtime.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
    [DataContract]
    public enum EHREntityType
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        RadiologyReport,
        [EnumMember]
        TIUNote
    }
}
