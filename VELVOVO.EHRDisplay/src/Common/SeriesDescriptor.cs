/*
 * Describes one group of images shown together, with its type, labels, frame details and member
 * images, as a data contract. Each new instance takes an Id from a process-wide counter, so Ids
 * are unique and rise in creation order, and the exam parser sorts series by them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

namespace VELVOVO.EHRDisplay.Common
{
    ///<summary>
    /// Series descriptor
    ///</summary>
    [DataContract]
    public class SeriesDescriptor
    {
        /// <summary>
        /// Shared by all instances for the life of the process, and only changed through
        /// Interlocked so that concurrent constructors still get distinct values.
        /// </summary>
        static int Counter= 0;

        ///<summary>
        /// EHE Entity Type
        ///</summary>
        [DataMember]
        public EHREntityType EntityType { get; set; }

        ///<summary>
        /// Series Description
        ///</summary>
        [DataMember]
        public string SeriesDescription { get; set; }

        ///<summary>
        /// Image collection for this object
        ///</summary>
        [DataMember]
        public List<ImageDescriptor> ImageCollection { get; set; }

        ///<summary>
        /// Internal identification
        ///</summary>
        [DataMember]
        public int Id { get; set; }

        ///<summary>
        /// Modality of the series.
        ///</summary>
        [DataMember]
        public string Modality { get; set; }

        ///<summary>
        /// Caption for the series.
        ///</summary>
        [DataMember]
        public string Caption { get; set; }

        ///<summary>
        /// Path type for the series.
        ///</summary>
        [DataMember]
        public ImagePathType PathType { get; set; }

        ///<summary>
        /// Set this when the series contains multi frames.
        ///</summary>
        [DataMember]
        public bool IsMultiframe { get; set; }

        ///<summary>
        /// The number of frames in case of multi frame series.
        ///</summary>
        [DataMember]
        public int FrameCount { get; set; }
        
        public SeriesDescriptor()
        {
            // The first series created gets Id 1, the next 2, and so on. DataContract
            // deserialization does not run this constructor, so an Id read from data keeps its
            // stored value and does not move the counter.
            Id = System.Threading.Interlocked.Increment(ref Counter);
        }
    }
}
