/*
 * Models the implant entry that the add and view/edit forms send to the server for BEHOIMP SAVE
 * and BEHOIMP UPDATE. XmlSerializer writes an <ImplantEntry> root with one element per property
 * and a <Devices> wrapper holding one <Device> per implanted device; empty values are left out.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RenbeLia.Models.PatientImplantSave
{
    [XmlRoot("ImplantEntry", Namespace = "")]
    public class ImplantEntry
    {
        /// <summary>
        /// Zero for a new entry (SAVE); the stored entry's IEN for an update.
        /// </summary>
        public uint IEN { get; set; }
        public uint PatientDFN { get; set; }
        public int Category { get; set; }
        public uint VisitIEN { get; set; }
        /// <summary>
        /// The encounter's visit string, sent on add when a visit was prepared.
        /// </summary>
        public string VisitStr { get; set; }
        /// <summary>
        /// "L" for looked-up device data, "M" for manually entered.
        /// </summary>
        public string EntryMethod { get; set; }
        public string AssociatedProblem { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// DTSSNOMEDItem.RecordData: DTCode^SCTCode^DescText^EasyText.
        /// </summary>
        public string BodyLocation { get; set; }
        public string Comment { get; set; }
        public int ProviderIEN { get; set; }
        /// <summary>
        /// FileMan date; month and day are 00 when not known.
        /// </summary>
        public string ImplantDate { get; set; }
        /// <summary>
        /// "IEN;AUTTLOC(|Name" or "|Name".
        /// </summary>
        public string ImplantFacility { get; set; }
        /// <summary>
        /// "IEN;VA(200|Name" or "|Name".
        /// </summary>
        public string ImplantedByValue { get; set; }
        /// <summary>
        /// "CodeSet|Code", e.g. "CPT|27447".
        /// </summary>
        public string Procedure { get; set; }

        [XmlArrayItem("Device", IsNullable = false)]
        public List<ImplantedDevice> Devices { get; set; }
    }

    public class ImplantedDevice
    {
        public ushort IEN { get; set; }
        public string Name { get; set; }
        public string ID { get; set; }
        public string ID_Issuing_Agency { get; set; }
        public string UDI { get; set; }
        public string SearchValue { get; set; }
        public DeviceImplantedBy ImplantedBy { get; set; }
        public string SerialNumber { get; set; }
        public string Lot_Batch { get; set; }
        /// <summary>
        /// FileMan dates without time, or empty.
        /// </summary>
        public string ManufacturedDate { get; set; }
        public string ExpirationDate { get; set; }
        public bool HCTP { get; set; }
        public string GMDN_PT_Name { get; set; }
        public string SNOMED_CT_DESC { get; set; }
        public string SNOMED_CT_CODE { get; set; }
        public string BrandName { get; set; }
        public string Version_Model { get; set; }
        public string CompanyName { get; set; }
        public bool LatexWarning { get; set; }
        public string Description { get; set; }
        public string MRI_Safety_Info { get; set; }
    }

    public class DeviceImplantedBy
    {
        public uint IEN { get; set; }
        public string Name { get; set; }
    }
}
