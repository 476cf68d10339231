/*
 * Models an implant-entries XML document for XmlSerializer: the root ImplantEntries holds one
 * ExtractInfo header and a flat array of ImplantEntry records, and each record carries small
 * nested objects (category, patient, visit, people, dates, procedure, problem, facility) plus its
 * Device array. Most members simply pass values through, but several setters do extra work
 * whenever a value is assigned. ImplantedBy, Facility and Device.ImplantedBy copy IEN and Name
 * into flat properties. InactiveInfo splits its delimited string into four fields. ImplantDate and
 * the two device date setters turn External text into typed values, and Procedure.CodeSet maps its
 * text onto an enum. The derived values change only when those source setters run, so a caller
 * that edits a nested object afterwards must assign it again or write the flat property itself.
 */
using System;
using System.Xml.Serialization;

namespace RenbeLia.Models
{
    /// <summary>
    /// Holds no state of its own and only contains the model types, so outside code refers to them
    /// as PatientImplants_XML.ImplantEntries, PatientImplants_XML.ImplantEntry and so on.
    /// </summary>
    public class PatientImplants_XML
    {
        public PatientImplants_XML()
        {
        }

        /// <summary>
        /// Document root: XmlRoot with an empty Namespace means the serializer reads and writes
        /// &lt;ImplantEntries&gt; with no XML namespace.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
        public class ImplantEntries
        {
            /// <summary>
            /// Header that describes the extract request rather than any implant; all five values,
            /// RequestDate included, stay raw strings, so nothing here parses or checks them.
            /// </summary>
            [System.Serializable]
            [System.ComponentModel.DesignerCategory("code")]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            public class ExtractInfoData
            {
                private string patientNameField;

                private string patientHRNField;

                private string requestorField;

                private string requestLocationField;

                private string requestDateField;

                public string PatientName
                {
                    get => patientNameField;
                    set => patientNameField = value;
                }

                public string PatientHRN
                {
                    get => patientHRNField;
                    set => patientHRNField = value;
                }

                public string Requestor
                {
                    get => requestorField;
                    set => requestorField = value;
                }

                public string RequestLocation
                {
                    get => requestLocationField;
                    set => requestLocationField = value;
                }

                public string RequestDate
                {
                    get => requestDateField;
                    set => requestDateField = value;
                }
            }

            private ExtractInfoData extractInfoField;

            private ImplantEntry[] implantEntryField;

            public ExtractInfoData ExtractInfo
            {
                get => extractInfoField;
                set => extractInfoField = value;
            }

            /// <summary>
            /// XmlElement instead of XmlArray makes each entry a direct, repeated
            /// &lt;ImplantEntry&gt; child of the root with no wrapping element around the set.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ImplantEntry")]
            public ImplantEntry[] ImplantEntry
            {
                get => implantEntryField;
                set => implantEntryField = value;
            }
        }

        /// <summary>
        /// One implant record. Related items are nested objects so the XML can carry an IEN
        /// together with a name or an FMDate and External pair for each of them.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ImplantEntry
        {
            private uint iENField;

            private Category categoryField;

            private Patient patientField;

            private Visit visitField;

            private EnteredBy enteredByField;

            private EnteredDate enteredDateField;

            private ImplantDate implantDateField;

            private ImplantedBy implantedByEntryField;

            /// <summary>
            /// Flat copies of ImplantedBy.IEN and ImplantedBy.Name, filled by the ImplantedBy
            /// setter. They can also be written on their own, after which they may no longer match
            /// the nested object.
            /// </summary>
            private uint implantedByEntryIenField;
            private string implantedByEntryNameField;

            private RemovedDate removedDateField;

            private string statusField;

            private Procedure procedureField;

            private AssocProblem assocProblemField;

            private DTSSNOMEDItem bodySiteField;

            private string entryMethodField;

            private Facility facilityField;

            /// <summary>
            /// Flat copies of Facility.Name and Facility.IEN, kept by the Facility setter under the
            /// same rule as the implanter copies above.
            /// </summary>
            private string facilityFieldName;
            private uint facilityFieldIEN;


            private string descriptionField;

            private string[] commentsField;

            private Device[] devicesField;

            private string primarySNOMEDDesc;

            private string primaryGMDNName;

            /// <summary>
            /// Raw delimited inactivation string; the four fields below are split out of it each
            /// time the InactiveInfo setter runs.
            /// </summary>
            private string inactiveInfoField;
            private string inactiveInfoReason;
            private string inactiveInfoReasonCode;
            private string inactiveInfoDateStr;
            private string inactiveInfoUser;

            /// <summary>
            /// Nothing else in the model reads or sets this flag. Because it is a public read/write
            /// property, XmlSerializer still writes and reads it like the other members.
            /// </summary>
            public bool Selected { get; set; }

            /// <summary>
            /// Declared uint, so deserialization fails when the IEN element is empty, negative or
            /// not a number.
            /// </summary>
            public uint IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public Category Category
            {
                get => categoryField;
                set => categoryField = value;
            }

            public Patient Patient
            {
                get => patientField;
                set => patientField = value;
            }

            public Visit Visit
            {
                get => visitField;
                set => visitField = value;
            }

            public EnteredBy EnteredBy
            {
                get => enteredByField;
                set => enteredByField = value;
            }

            public EnteredDate EnteredDate
            {
                get => enteredDateField;
                set => enteredDateField = value;
            }

            public ImplantDate ImplantDate
            {
                get => implantDateField;
                set => implantDateField = value;
            }

            public ImplantedBy ImplantedBy
            {
                get => implantedByEntryField;
                set
                {
                    // Stores the object and takes a snapshot of its IEN and Name. The value must
                    // not be null because both are read at once, and later edits to the same
                    // object do not reach ImplantedByIEN or ImplantedByName.
                    implantedByEntryField = value;
                    implantedByEntryIenField = value.IEN;
                    implantedByEntryNameField = value.Name;
                }
            }

            /// <summary>
            /// A write here changes only the flat copy. ImplantedBy keeps its own IEN, so the two
            /// can differ until ImplantedBy is assigned again.
            /// </summary>
            public uint ImplantedByIEN
            {
                get => implantedByEntryIenField;
                set => implantedByEntryIenField = value;
            }

            public string ImplantedByName
            {
                get => implantedByEntryNameField;
                set => implantedByEntryNameField = value;
            }

            /// <summary>
            /// Unlike ImplantDate, RemovedDate only holds its FMDate and External strings and
            /// parses neither.
            /// </summary>
            public RemovedDate RemovedDate
            {
                get => removedDateField;
                set => removedDateField = value;
            }

            public string Status
            {
                get => statusField;
                set => statusField = value;
            }

            /// <summary>
            /// This is the nested PatientImplants_XML.Procedure, a different class from the
            /// top-level Procedure in the same namespace that is built from delimited strings.
            /// Nothing here converts one into the other.
            /// </summary>
            public Procedure Procedure
            {
                get => procedureField;
                set => procedureField = value;
            }

            public AssocProblem AssocProblem
            {
                get => assocProblemField;
                set => assocProblemField = value;
            }

            public DTSSNOMEDItem BodySite
            {
                get => bodySiteField;
                set => bodySiteField = value;
            }

            public string EntryMethod
            {
                get => entryMethodField;
                set => entryMethodField = value;
            }

            public Facility Facility
            {
                get => facilityField;
                set
                {
                    // Same snapshot rule as ImplantedBy: value must be non-null, and later changes
                    // to the Facility object do not reach FacilityName or FacilityIEN.
                    facilityField = value;
                    facilityFieldName = value.Name;
                    facilityFieldIEN = value.IEN;
                }
            }

            public uint FacilityIEN
            {
                get => facilityFieldIEN;
                set => facilityFieldIEN = value;
            }

            public string FacilityName
            {
                get => facilityFieldName;
                set => facilityFieldName = value;
            }

            public string Description
            {
                get => descriptionField;
                set => descriptionField = value;
            }

            /// <summary>
            /// XmlArrayItem produces a &lt;Comments&gt; wrapper element with one &lt;Comment&gt;
            /// child per string.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("Comment", IsNullable = false)]
            public string[] Comments
            {
                get => commentsField;
                set => commentsField = value;
            }

            /// <summary>
            /// Same layout as Comments: a &lt;Devices&gt; wrapper with one &lt;Device&gt; child per
            /// array element.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("Device", IsNullable = false)]
            public Device[] Devices
            {
                get => devicesField;
                set => devicesField = value;
            }

            /// <summary>
            /// Stored separately from the Devices array. Nothing in this class fills it from a
            /// device's SNOMED_CT_DESC, and PrimaryGMDNName is likewise not taken from
            /// GMDN_PT_Name.
            /// </summary>
            public string PrimarySNOMEDDesc
            {
                get => primarySNOMEDDesc;
                set => primarySNOMEDDesc = value;
            }

            public string PrimaryGMDNName
            {
                get => primaryGMDNName;
                set => primaryGMDNName = value;
            }

            public string InactiveInfo
            {
                get => inactiveInfoField;
                set
                {
                    // Each assignment recomputes all four inactive fields. For "A^B^C^D" the
                    // reason becomes B, the reason code C and the user D, and piece A is passed
                    // through FormatFMDateTimeStr with the MM/dd/yyyy pattern to give the date
                    // string.
                    inactiveInfoField = value;
                    inactiveInfoReasonCode = inactiveInfoField.Piece(MSC.VC.Common.MFunctions.U, 3);
                    inactiveInfoDateStr = MSC.VC.Common.DateFunctions.FormatFMDateTimeStr("MM/dd/yyyy", inactiveInfoField.Piece(MSC.VC.Common.MFunctions.U, 1));
                    inactiveInfoReason = inactiveInfoField.Piece(MSC.VC.Common.MFunctions.U, 2);
                    inactiveInfoUser = inactiveInfoField.Piece(MSC.VC.Common.MFunctions.U, 4);
                }
            }

            /// <summary>
            /// Reading this does not parse InactiveInfo again. It returns whatever the InactiveInfo
            /// setter or the last direct write stored.
            /// </summary>
            public string InactiveInfoReason
            {
                get => inactiveInfoReason;
                set => inactiveInfoReason = value;
            }

            public string InactiveInfoReasonCode
            {
                get => inactiveInfoReasonCode;
                set => inactiveInfoReasonCode = value;
            }

            public string InactiveInfoDateStr
            {
                get => inactiveInfoDateStr;
                set => inactiveInfoDateStr = value;
            }

            public string InactiveInfoUser
            {
                get => inactiveInfoUser;
                set => inactiveInfoUser = value;
            }
        }    

        /// <summary>
        /// IEN here is a ushort, so any value above 65535 fails to deserialize, while the other
        /// entry-level IENs are uint.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class Category
        {
            private ushort iENField;

            private string nameField;

            public ushort IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public string Name
            {
                get => nameField;
                set => nameField = value;
            }
        }

        /// <summary>
        /// Identifies the patient by DFN and name only; an entry carries no other patient data.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class Patient
        {
            private uint dFNField;

            private string nameField;

            public uint DFN
            {
                get => dFNField;
                set => dFNField = value;
            }

            public string Name
            {
                get => nameField;
                set => nameField = value;
            }
        }

        /// <summary>
        /// Carries the visit's IEN together with its date as FMDate and External strings; neither
        /// string is parsed here.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class Visit
        {
            private uint iENField;

            private string fMDateField;

            private string externalField;

            public uint IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public string FMDate
            {
                get => fMDateField;
                set => fMDateField = value;
            }

            public string External
            {
                get => externalField;
                set => externalField = value;
            }
        }

        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class EnteredBy
        {
            private uint iENField;

            private string nameField;

            public uint IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public string Name
            {
                get => nameField;
                set => nameField = value;
            }
        }

        /// <summary>
        /// Plain pair of strings with no derived value, so sorting or comparing entered dates has
        /// to parse them elsewhere.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class EnteredDate
        {
            private string fMDateField;

            private string externalField;

            public string FMDate
            {
                get => fMDateField;
                set => fMDateField = value;
            }

            public string External
            {
                get => externalField;
                set => externalField = value;
            }
        }

        /// <summary>
        /// The only entry-level date wrapper that derives a value: assigning External also builds
        /// the IMPDate that backs IMPField and Display.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ImplantDate
        {
            private string fMDateField;

            private string externalField;

            private IMPDate impField;

            public string FMDate
            {
                get => fMDateField;
                set => fMDateField = value;
            }

            public string External
            {
                get => externalField;
                set
                {
                    // Null or empty text gives IMPDate.MinValue instead of calling ToIMPDate.
                    // FMDate plays no part, and if External is never assigned, impField keeps its
                    // default, which need not equal IMPDate.MinValue.
                    impField = string.IsNullOrEmpty(value) ? IMPDate.MinValue : IMPDate.ToIMPDate(value);
                    externalField = value;
                }
            }

            /// <summary>
            /// Get-only, so XmlSerializer neither writes nor reads IMPField or Display. Both exist
            /// only as values derived from External.
            /// </summary>
            public IMPDate IMPField => impField;

            public string Display => impField.Display;
        }

        /// <summary>
        /// Entry-level implanter with a uint IEN. Device.ImplantedByClass has the same two members
        /// but a ushort IEN.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ImplantedBy
        {
            private uint iENField;

            private string nameField;

            public uint IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public string Name
            {
                get => nameField;
                set => nameField = value;
            }
        }

        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class RemovedDate
        {
            private string fMDateField;

            private string externalField;

            public string FMDate
            {
                get => fMDateField;
                set => fMDateField = value;
            }

            public string External
            {
                get => externalField;
                set => externalField = value;
            }
        }

        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class Procedure
        {
            private string codeField;
            private string descField;
            /// <summary>
            /// Derived from the CodeSet text. It can also be written through CodeSetEnum, which
            /// leaves the CodeSet string unchanged.
            /// </summary>
            private Constants.CodeSet codeSetEnumField;

            private string codeSetField;

            public string Desc
            {
                get => descField;
                set => descField = value;
            }

            public string Code
            {
                get => codeField;
                set => codeField = value;
            }

            public Constants.CodeSet CodeSetEnum
            {
                get => codeSetEnumField;
                set => codeSetEnumField = value;
            }

            public string CodeSet
            {
                get => codeSetField;
                set
                {
                    // Null or empty text sets the enum to NONE and returns before codeSetField is
                    // assigned, so the string keeps its previous value, which is null on a new
                    // object.
                    if (string.IsNullOrEmpty(value))
                    {
                        codeSetEnumField = Constants.CodeSet.NONE;
                        return;
                    }

                    // Helpers.ParseEnum is given NONE as its fallback argument, and the text is
                    // stored as given whatever the parse result.
                    codeSetEnumField = Helpers.ParseEnum(value, Constants.CodeSet.NONE);
                    codeSetField = value;
                }
            }
        }

        /// <summary>
        /// An associated problem reduced to its IEN and name.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class AssocProblem
        {
            private uint iENField;

            private string nameField;

            public uint IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public string Name
            {
                get => nameField;
                set => nameField = value;
            }
        }

        /// <summary>
        /// Address2 and State are typed object, not string, so code that reads them needs a cast or
        /// a ToString call rather than string members.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class Facility
        {
            private uint iENField;

            private string nameField;

            private string address1Field;

            private object address2Field;

            private string cityField;

            private object stateField;

            private string zipField;

            public uint IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public string Name
            {
                get => nameField;
                set => nameField = value;
            }

            public string Address1
            {
                get => address1Field;
                set => address1Field = value;
            }

            public object Address2
            {
                get => address2Field;
                set => address2Field = value;
            }

            public string City
            {
                get => cityField;
                set => cityField = value;
            }

            public object State
            {
                get => stateField;
                set => stateField = value;
            }

            public string Zip
            {
                get => zipField;
                set => zipField = value;
            }
        }

        /// <summary>
        /// One implanted device. Its setters copy the implanter into flat IEN and Name fields and
        /// turn each date wrapper's External text into a DateTime.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class Device
        {
            /// <summary>
            /// The Device setters read only External from this class and from ExpirationDateClass;
            /// FMDate is carried but never parsed.
            /// </summary>
            [System.Serializable]
            [System.ComponentModel.DesignerCategory("code")]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            public class ManufacturedDateClass
            {
                private string fMDateField;

                private string externalField;

                public string FMDate
                {
                    get => fMDateField;
                    set => fMDateField = value;
                }

                public string External
                {
                    get => externalField;
                    set => externalField = value;
                }
            }

            [System.Serializable]
            [System.ComponentModel.DesignerCategory("code")]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            public class ExpirationDateClass
            {
                private string fMDateField;

                private string externalField;

                public string FMDate
                {
                    get => fMDateField;
                    set => fMDateField = value;
                }

                public string External
                {
                    get => externalField;
                    set => externalField = value;
                }
            }

            /// <summary>
            /// Device-level implanter. Its IEN is a ushort, so values above 65535 fail to
            /// deserialize.
            /// </summary>
            [System.Serializable]
            [System.ComponentModel.DesignerCategory("code")]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            public class ImplantedByClass
            {
                private ushort iENField;

                private string nameField;

                public ushort IEN
                {
                    get => iENField;
                    set => iENField = value;
                }

                public string Name
                {
                    get => nameField;
                    set => nameField = value;
                }
            }

            /// <summary>
            /// Also a ushort, unlike the uint IEN of ImplantEntry, so device IENs above 65535
            /// cannot be deserialized.
            /// </summary>
            private ushort iENField;

            private string nameField;

            private string idField;

            private string idIssuingAgency;

            private string udiField;

            private ImplantedByClass implantedByField;

            /// <summary>
            /// uint snapshots taken from ImplantedByClass. Its ushort IEN widens into this field
            /// without loss.
            /// </summary>
            uint implantedByIenField;
            string implantedByNameField;

            private string serialNumberField;

            private string lot_BatchField;

            private ManufacturedDateClass manufacturedDateField;

            /// <summary>
            /// Holds DateTime.MinValue whenever the External text of the date was not accepted as a
            /// date.
            /// </summary>
            DateTime manufacturedDateValueField;

            private ExpirationDateClass expirationDateField;

            DateTime expirationDateValueField;

            private bool hCTPField;

            private string gMDN_PT_NameField;

            private string sNOMED_CT_DESCField;

            private string sNOMED_CT_CODEField;

            private string brandNameField;

            private string version_ModelField;

            private string companyNameField;

            private bool latexWarningField;

            private string descriptionField;

            private string mRI_Safety_InfoField;

            private string originalSearchValueField;

            public ushort IEN
            {
                get => iENField;
                set => iENField = value;
            }

            public string Name
            {
                get => nameField;
                set => nameField = value;
            }

            public string ID
            {
                get => idField;
                set => idField = value;
            }

            public string ID_Issuing_Agency
            {
                get => idIssuingAgency;
                set => idIssuingAgency = value;
            }

            public string UDI
            {
                get => udiField;
                set => udiField = value;
            }

            public string OriginalSearchValue { get => originalSearchValueField; set => originalSearchValueField = value; }

            public ImplantedByClass ImplantedBy
            {
                get => implantedByField;
                set
                {
                    // Same snapshot rule as ImplantEntry.ImplantedBy: value must be non-null, and
                    // later edits to the object are not copied here.
                    implantedByField = value;
                    implantedByIenField = value.IEN;
                    implantedByNameField = value.Name;
                }
            }

            public string SerialNumber
            {
                get => serialNumberField;
                set => serialNumberField = value;
            }

            public string Lot_Batch
            {
                get => lot_BatchField;
                set => lot_BatchField = value;
            }

            public ManufacturedDateClass ManufacturedDate
            {
                get => manufacturedDateField;
                set
                {
                    manufacturedDateField = value;

                    // Only External decides the value. When IsDate accepts it, Convert.ToDateTime
                    // parses it with the current culture, so the order of day and month follows
                    // the machine's culture settings.
                    if (MSC.VC.Common.DateFunctions.IsDate(value.External))
                    {
                        manufacturedDateValueField = Convert.ToDateTime(value.External);
                    }
                    else
                    {
                        // Any other text, including empty, becomes DateTime.MinValue instead of an
                        // exception, so callers test for MinValue to spot a missing date.
                        manufacturedDateValueField = DateTime.MinValue;
                    }
                }
            }

            public ExpirationDateClass ExpirationDate
            {
                get => expirationDateField;
                set
                {
                    expirationDateField = value;

                    // Same rule as ManufacturedDate: an accepted External string is converted with
                    // the current culture, and anything else becomes DateTime.MinValue.
                    if (MSC.VC.Common.DateFunctions.IsDate(value.External))
                    {
                        expirationDateValueField = Convert.ToDateTime(value.External);
                    }
                    else
                    {
                        expirationDateValueField = DateTime.MinValue;
                    }
                }
            }

            public bool HCTP
            {
                get => hCTPField;
                set => hCTPField = value;
            }

            public string GMDN_PT_Name
            {
                get => gMDN_PT_NameField;
                set => gMDN_PT_NameField = value;
            }

            public string SNOMED_CT_DESC
            {
                get => sNOMED_CT_DESCField;
                set => sNOMED_CT_DESCField = value;
            }

            public string SNOMED_CT_CODE
            {
                get => sNOMED_CT_CODEField;
                set => sNOMED_CT_CODEField = value;
            }

            public string BrandName
            {
                get => brandNameField;
                set => brandNameField = value;
            }

            public string Version_Model
            {
                get => version_ModelField;
                set => version_ModelField = value;
            }

            public string CompanyName
            {
                get => companyNameField;
                set => companyNameField = value;
            }

            /// <summary>
            /// Declared bool, so the XML must hold true, false, 1 or 0, or deserialization fails.
            /// </summary>
            public bool LatexWarning
            {
                get => latexWarningField;
                set => latexWarningField = value;
            }

            public string Description
            {
                get => descriptionField;
                set => descriptionField = value;
            }

            public string MRI_Safety_Info
            {
                get => mRI_Safety_InfoField;
                set => mRI_Safety_InfoField = value;
            }

            /// <summary>
            /// A direct write changes only this copy and is overwritten the next time ImplantedBy
            /// is assigned.
            /// </summary>
            public uint ImplantedByIEN
            {
                get => implantedByIenField;
                set => implantedByIenField = value;
            }

            public string ImplantedByName
            {
                get => implantedByNameField;
                set => implantedByNameField = value;
            }

            /// <summary>
            /// A direct write is not copied back into ExpirationDate.External and is replaced the
            /// next time ExpirationDate is assigned.
            /// </summary>
            public DateTime ExpirationDateValue
            {
                get => expirationDateValueField;
                set => expirationDateValueField = value;
            }

            /// <summary>
            /// Same rule as ExpirationDateValue: a direct write is not copied back into
            /// ManufacturedDate.External and is replaced the next time ManufacturedDate is
            /// assigned.
            /// </summary>
            public DateTime ManufacturedDateValue
            {
                get => manufacturedDateValueField;
                set => manufacturedDateValueField = value;
            }
        }



    }


}
