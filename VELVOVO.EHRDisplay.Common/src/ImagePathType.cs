/*
 * Names the kinds of image path (normal, validated, URL or text), serializable as data-contract
 * enum members.
 */
using System.Runtime.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
    [DataContract]
    public enum ImagePathType
    {
        [EnumMember]
        PathType_Normal,
        [EnumMember]
        PathType_Validated,
        [EnumMember]
        PathType_Url,
        [EnumMember]
        PathType_Text
    }
}
