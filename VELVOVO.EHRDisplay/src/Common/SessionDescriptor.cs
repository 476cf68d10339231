using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
    ///<summary>
    /// EHE Connection parameters
    ///</summary>
    [DataContract]
    public class SessionDescriptor
    {
        ///<summary>
        /// Status Code
        ///</summary>
        [DataMember]
        public string StatusCode { get; set; }

        ///<summary>
        /// Status Text
        ///</summary>
        [DataMember]
        public string StatusText { get; set; }

        ///<summary>
        /// Mammography Warning
        ///</summary>
        [DataMember]
        public string MammoWarning { get; set; }
        
        ///<summary>
        /// Pass through radiologist name to image server
        ///</summary>
        [DataMember]
        public string ImageServerUsername { get; set; }

        ///<summary>
        /// Pass through radiologist domain name to image server
        ///</summary>
        [DataMember]
        public string ImageServerDomainName { get; set; }

        ///<summary>
        /// Pass through radiologist password to image server
        ///</summary>
        [DataMember]
        public string ImageServerPassword { get; set; }

        ///<summary>
        /// Security keys of the user
        ///</summary>
        [DataMember]
        public List<string> SecurityKeys { get; set; }
        
    }
}
