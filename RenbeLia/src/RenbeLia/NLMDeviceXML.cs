/*
 * Maps the XML of a device lookup reply onto a tree of plain classes that XmlSerializer fills and
 * writes. The root result has two branches. One is a gudid element in its own namespace leading to
 * gudidDevice, with its identifiers, contacts, GMDN term, product code, storage conditions and
 * sterilization. The other is an unqualified productCodes branch with classification details.
 * Every class is public properties over private fields with no logic, so element names, namespaces
 * and value types come only from property names, attributes and declared types. Elements missing
 * from the input leave defaults: null, false, zero or DateTime.MinValue.
 */
using System;
using System.Xml.Serialization;

namespace RenbeLia {
    /// <summary>
    /// Serves only as an enclosing scope with no members of its own. Callers name the nested types
    /// as NLMDeviceXML.result and so on, and XmlSerializer is given the nested type, never this
    /// class.
    /// </summary>
    public class NLMDeviceXML {
        /// <summary>
        /// Root of a reply. XmlRoot with an empty namespace means the outermost element must be an
        /// unqualified result; any other root name or namespace makes Deserialize for
        /// typeof(result) throw InvalidOperationException. Serializable and DesignerCategory do not
        /// change the XML shape.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class result {
            private gudid gudidField;
            private resultProductCodes productCodesField;
            /// <summary>
            /// Only this child is put in the gudid namespace. Its sibling productCodes has no
            /// namespace setting, so it stays unqualified like the root. If either namespace stops
            /// matching the input, the element is not bound and the property stays null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fda.gov/cdrh/gudid")]
            public gudid gudid {
                get {
                    return this.gudidField;
                }
                set {
                    this.gudidField = value;
                }
            }
            /// <summary>
            /// Distinct from gudidDevice.productCodes. It has the same element name but no
            /// namespace and a different type, and it holds classification fields rather than just
            /// a code and its name.
            /// </summary>
            public resultProductCodes productCodes {
                get {
                    return this.productCodesField;
                }
                set {
                    this.productCodesField = value;
                }
            }
        }
        /// <summary>
        /// Type for the gudid element; its Namespace setting makes the device child expected in
        /// that same namespace. The XmlRoot line is used only when gudid itself is the top-level
        /// object being read or written, not when it sits under result.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fda.gov/cdrh/gudid", IsNullable = false)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudid {
            private gudidDevice deviceField;
            /// <summary>
            /// Holds one device. A reply without a device element leaves this null, so callers must
            /// check it before reading any device field.
            /// </summary>
            public gudidDevice device {
                get {
                    return this.deviceField;
                }
                set {
                    this.deviceField = value;
                }
            }
        }
        /// <summary>
        /// Flat record of a single device. XmlSerializer writes these elements in the order the
        /// properties are declared, so reordering properties changes the output order. Value-type
        /// properties cannot be null, so an absent element is indistinguishable from false, zero or
        /// DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDevice {
            /// <summary>
            /// These private fields only store values. XmlSerializer ignores private fields and
            /// works through the public properties below, so a field added without a property would
            /// never be read or written.
            /// </summary>
            private string publicDeviceRecordKeyField;

            private string publicVersionStatusField;

            private string deviceRecordStatusField;

            private byte publicVersionNumberField;

            private System.DateTime publicVersionDateField;

            private System.DateTime devicePublishDateField;

            private object deviceCommDistributionEndDateField;

            private string deviceCommDistributionStatusField;

            private gudidDeviceIdentifiers identifiersField;

            private string brandNameField;

            private string versionModelNumberField;

            private string catalogNumberField;

            private uint dunsNumberField;

            private string companyNameField;

            private byte deviceCountField;

            private string deviceDescriptionField;

            private bool dMExemptField;

            private bool premarketExemptField;

            private bool deviceHCTPField;

            private bool deviceKitField;

            private bool deviceCombinationProductField;

            private bool singleUseField;

            private bool lotBatchField;

            private bool serialNumberField;

            private bool manufacturingDateField;

            private bool expirationDateField;

            private bool donationIdNumberField;

            private bool labeledContainsNRLField;

            private bool labeledNoNRLField;

            private string mRISafetyStatusField;

            private bool rxField;

            private bool otcField;

            private gudidDeviceContacts contactsField;

            private gudidDeviceGmdnTerms gmdnTermsField;

            private gudidDeviceProductCodes productCodesField;

            private object deviceSizesField;

            private gudidDeviceStorageHandling[] environmentalConditionsField;

            private gudidDeviceSterilization sterilizationField;

            public string publicDeviceRecordKey {
                get {
                    return this.publicDeviceRecordKeyField;
                }
                set {
                    this.publicDeviceRecordKeyField = value;
                }
            }

            public string publicVersionStatus {
                get {
                    return this.publicVersionStatusField;
                }
                set {
                    this.publicVersionStatusField = value;
                }
            }

            public string deviceRecordStatus {
                get {
                    return this.deviceRecordStatusField;
                }
                set {
                    this.deviceRecordStatusField = value;
                }
            }

            /// <summary>
            /// byte limits the version number to 0..255. Text outside that range, such as 256, or
            /// non-numeric text makes Deserialize throw InvalidOperationException for the whole
            /// document instead of skipping this field.
            /// </summary>
            public byte publicVersionNumber {
                get {
                    return this.publicVersionNumberField;
                }
                set {
                    this.publicVersionNumberField = value;
                }
            }

            /// <summary>
            /// DataType date reads and writes only the calendar part in yyyy-MM-dd form. Any time
            /// of day on the value is dropped when written and comes back as midnight when read.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
            public System.DateTime publicVersionDate {
                get {
                    return this.publicVersionDateField;
                }
                set {
                    this.publicVersionDateField = value;
                }
            }

            /// <summary>
            /// Same date-only handling as publicVersionDate. An absent element leaves
            /// DateTime.MinValue, not null, so "no date" must be tested against that value.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
            public System.DateTime devicePublishDate {
                get {
                    return this.devicePublishDateField;
                }
                set {
                    this.devicePublishDateField = value;
                }
            }

            /// <summary>
            /// Declared as object, so no date parsing happens. The reader keeps whatever untyped
            /// content it finds, and callers must check the runtime type. IsNullable makes a null
            /// value write as an element marked xsi:nil="true" instead of being left out, and that
            /// marker reads back as null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public object deviceCommDistributionEndDate {
                get {
                    return this.deviceCommDistributionEndDateField;
                }
                set {
                    this.deviceCommDistributionEndDateField = value;
                }
            }

            /// <summary>
            /// Kept as free text, so any status wording passes through unchanged and can never make
            /// the read fail.
            /// </summary>
            public string deviceCommDistributionStatus {
                get {
                    return this.deviceCommDistributionStatusField;
                }
                set {
                    this.deviceCommDistributionStatusField = value;
                }
            }

            /// <summary>
            /// Holds the identifiers wrapper. The code itself is reached as
            /// identifiers.identifier.deviceId, with a null check at each step because either level
            /// may be absent.
            /// </summary>
            public gudidDeviceIdentifiers identifiers {
                get {
                    return this.identifiersField;
                }
                set {
                    this.identifiersField = value;
                }
            }

            /// <summary>
            /// brandName, versionModelNumber and catalogNumber are strings, so values with letters,
            /// dashes or leading zeros keep their exact text.
            /// </summary>
            public string brandName {
                get {
                    return this.brandNameField;
                }
                set {
                    this.brandNameField = value;
                }
            }

            public string versionModelNumber {
                get {
                    return this.versionModelNumberField;
                }
                set {
                    this.versionModelNumberField = value;
                }
            }

            public string catalogNumber {
                get {
                    return this.catalogNumberField;
                }
                set {
                    this.catalogNumberField = value;
                }
            }

            /// <summary>
            /// uint holds values up to 4294967295, which fits a nine-digit number, but leading
            /// zeros are lost. Text 012345678 reads as 12345678 and is written back without the
            /// zero. Non-numeric or negative text makes the whole Deserialize call throw.
            /// </summary>
            public uint dunsNumber {
                get {
                    return this.dunsNumberField;
                }
                set {
                    this.dunsNumberField = value;
                }
            }

            public string companyName {
                get {
                    return this.companyNameField;
                }
                set {
                    this.companyNameField = value;
                }
            }

            /// <summary>
            /// byte caps the count at 255. A larger or non-numeric count in the input fails the
            /// whole read, as with publicVersionNumber.
            /// </summary>
            public byte deviceCount {
                get {
                    return this.deviceCountField;
                }
                set {
                    this.deviceCountField = value;
                }
            }

            public string deviceDescription {
                get {
                    return this.deviceDescriptionField;
                }
                set {
                    this.deviceDescriptionField = value;
                }
            }

            /// <summary>
            /// The element name comes from the property, so it is DMExempt with capitals, not the
            /// lowercase backing field name. Renaming the property changes which element is read
            /// and written.
            /// </summary>
            public bool DMExempt {
                get {
                    return this.dMExemptField;
                }
                set {
                    this.dMExemptField = value;
                }
            }

            /// <summary>
            /// This and the bool flags that follow use xs:boolean text. Input true, false, 1 or 0
            /// is accepted, and output is always true or false. Any other text, such as Y, makes
            /// the read throw, and a missing element reads as false.
            /// </summary>
            public bool premarketExempt {
                get {
                    return this.premarketExemptField;
                }
                set {
                    this.premarketExemptField = value;
                }
            }

            public bool deviceHCTP {
                get {
                    return this.deviceHCTPField;
                }
                set {
                    this.deviceHCTPField = value;
                }
            }

            public bool deviceKit {
                get {
                    return this.deviceKitField;
                }
                set {
                    this.deviceKitField = value;
                }
            }

            public bool deviceCombinationProduct {
                get {
                    return this.deviceCombinationProductField;
                }
                set {
                    this.deviceCombinationProductField = value;
                }
            }

            public bool singleUse {
                get {
                    return this.singleUseField;
                }
                set {
                    this.singleUseField = value;
                }
            }

            public bool lotBatch {
                get {
                    return this.lotBatchField;
                }
                set {
                    this.lotBatchField = value;
                }
            }

            public bool serialNumber {
                get {
                    return this.serialNumberField;
                }
                set {
                    this.serialNumberField = value;
                }
            }

            public bool manufacturingDate {
                get {
                    return this.manufacturingDateField;
                }
                set {
                    this.manufacturingDateField = value;
                }
            }

            public bool expirationDate {
                get {
                    return this.expirationDateField;
                }
                set {
                    this.expirationDateField = value;
                }
            }

            public bool donationIdNumber {
                get {
                    return this.donationIdNumberField;
                }
                set {
                    this.donationIdNumberField = value;
                }
            }

            /// <summary>
            /// labeledContainsNRL and labeledNoNRL are separate elements with no link between them,
            /// so a reply can set both, neither or just one, and the code here accepts any mix.
            /// </summary>
            public bool labeledContainsNRL {
                get {
                    return this.labeledContainsNRLField;
                }
                set {
                    this.labeledContainsNRLField = value;
                }
            }

            public bool labeledNoNRL {
                get {
                    return this.labeledNoNRLField;
                }
                set {
                    this.labeledNoNRLField = value;
                }
            }

            /// <summary>
            /// Free text whose element name is the capitalised property name MRISafetyStatus, as
            /// with DMExempt. Any status wording is kept verbatim.
            /// </summary>
            public string MRISafetyStatus {
                get {
                    return this.mRISafetyStatusField;
                }
                set {
                    this.mRISafetyStatusField = value;
                }
            }

            /// <summary>
            /// rx and otc are independent flags, and nothing here stops both from being true or
            /// both false.
            /// </summary>
            public bool rx {
                get {
                    return this.rxField;
                }
                set {
                    this.rxField = value;
                }
            }

            public bool otc {
                get {
                    return this.otcField;
                }
                set {
                    this.otcField = value;
                }
            }

            /// <summary>
            /// Reached as contacts.customerContact; either level is null when the reply omits it.
            /// </summary>
            public gudidDeviceContacts contacts {
                get {
                    return this.contactsField;
                }
                set {
                    this.contactsField = value;
                }
            }

            public gudidDeviceGmdnTerms gmdnTerms {
                get {
                    return this.gmdnTermsField;
                }
                set {
                    this.gmdnTermsField = value;
                }
            }

            /// <summary>
            /// This productCodes lives in the gudid namespace and holds one fdaProductCode with a
            /// code and a name. It is unrelated in type to the root-level productCodes branch.
            /// </summary>
            public gudidDeviceProductCodes productCodes {
                get {
                    return this.productCodesField;
                }
                set {
                    this.productCodesField = value;
                }
            }

            /// <summary>
            /// Typed as object, so size entries are kept only as untyped content. Without
            /// IsNullable, a null value is left out on write rather than written with xsi:nil.
            /// </summary>
            public object deviceSizes {
                get {
                    return this.deviceSizesField;
                }
                set {
                    this.deviceSizesField = value;
                }
            }

            /// <summary>
            /// Array with a wrapper. The XML is an environmentalConditions element containing
            /// storageHandling children, each becoming one entry in document order. No wrapper
            /// gives a null array, while an empty wrapper gives a zero-length array. IsNullable
            /// false means null entries are skipped on write rather than written as nil elements.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("storageHandling", IsNullable = false)]
            public gudidDeviceStorageHandling[] environmentalConditions {
                get {
                    return this.environmentalConditionsField;
                }
                set {
                    this.environmentalConditionsField = value;
                }
            }

            /// <summary>
            /// Holds a single sterilization block. When the element is absent this is null, not a
            /// block with both flags false.
            /// </summary>
            public gudidDeviceSterilization sterilization {
                get {
                    return this.sterilizationField;
                }
                set {
                    this.sterilizationField = value;
                }
            }
        }

        /// <summary>
        /// Wrapper whose only child is one identifier element in the gudid namespace.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceIdentifiers {
            private gudidDeviceIdentifiersIdentifier identifierField;

            public gudidDeviceIdentifiersIdentifier identifier {
                get {
                    return this.identifierField;
                }
                set {
                    this.identifierField = value;
                }
            }
        }

        /// <summary>
        /// The identifier strings are taken verbatim. The package fields are object with
        /// IsNullable, so they round-trip as untyped content or as xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceIdentifiersIdentifier {
            private string deviceIdField;

            private string deviceIdTypeField;

            private string deviceIdIssuingAgencyField;

            private object containsDINumberField;

            private object pkgQuantityField;

            private object pkgDiscontinueDateField;

            private object pkgStatusField;

            private object pkgTypeField;

            /// <summary>
            /// Kept as text, so an identifier made only of digits keeps its leading zeros exactly,
            /// unlike dunsNumber.
            /// </summary>
            public string deviceId {
                get {
                    return this.deviceIdField;
                }
                set {
                    this.deviceIdField = value;
                }
            }

            public string deviceIdType {
                get {
                    return this.deviceIdTypeField;
                }
                set {
                    this.deviceIdTypeField = value;
                }
            }

            public string deviceIdIssuingAgency {
                get {
                    return this.deviceIdIssuingAgencyField;
                }
                set {
                    this.deviceIdIssuingAgencyField = value;
                }
            }

            /// <summary>
            /// containsDINumber and the pkg properties below share one pattern. A nil-marked
            /// element reads as null, any other content is kept untyped, and writing null emits
            /// xsi:nil="true".
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public object containsDINumber {
                get {
                    return this.containsDINumberField;
                }
                set {
                    this.containsDINumberField = value;
                }
            }

            /// <summary>
            /// Not parsed as a number, so any arithmetic needs the caller to pull text out of the
            /// untyped value first.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public object pkgQuantity {
                get {
                    return this.pkgQuantityField;
                }
                set {
                    this.pkgQuantityField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public object pkgDiscontinueDate {
                get {
                    return this.pkgDiscontinueDateField;
                }
                set {
                    this.pkgDiscontinueDateField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public object pkgStatus {
                get {
                    return this.pkgStatusField;
                }
                set {
                    this.pkgStatusField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public object pkgType {
                get {
                    return this.pkgTypeField;
                }
                set {
                    this.pkgTypeField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceContacts {
            private gudidDeviceContactsCustomerContact customerContactField;

            public gudidDeviceContactsCustomerContact customerContact {
                get {
                    return this.customerContactField;
                }
                set {
                    this.customerContactField = value;
                }
            }
        }

        /// <summary>
        /// phone and email are plain strings with no format check. phoneExtension is object with
        /// IsNullable, so an extension sent as xsi:nil reads as null.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceContactsCustomerContact {
            private string phoneField;

            private object phoneExtensionField;

            private string emailField;

            public string phone {
                get {
                    return this.phoneField;
                }
                set {
                    this.phoneField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public object phoneExtension {
                get {
                    return this.phoneExtensionField;
                }
                set {
                    this.phoneExtensionField = value;
                }
            }

            public string email {
                get {
                    return this.emailField;
                }
                set {
                    this.emailField = value;
                }
            }
        }

        /// <summary>
        /// Wraps exactly one gmdn element, whose name and definition are plain strings.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceGmdnTerms {
            private gudidDeviceGmdnTermsGmdn gmdnField;

            public gudidDeviceGmdnTermsGmdn gmdn {
                get {
                    return this.gmdnField;
                }
                set {
                    this.gmdnField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceGmdnTermsGmdn {
            private string gmdnPTNameField;

            private string gmdnPTDefinitionField;

            public string gmdnPTName {
                get {
                    return this.gmdnPTNameField;
                }
                set {
                    this.gmdnPTNameField = value;
                }
            }

            public string gmdnPTDefinition {
                get {
                    return this.gmdnPTDefinitionField;
                }
                set {
                    this.gmdnPTDefinitionField = value;
                }
            }
        }

        /// <summary>
        /// Wraps exactly one fdaProductCode element with productCode and productCodeName as text.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceProductCodes {
            private gudidDeviceProductCodesFdaProductCode fdaProductCodeField;

            public gudidDeviceProductCodesFdaProductCode fdaProductCode {
                get {
                    return this.fdaProductCodeField;
                }
                set {
                    this.fdaProductCodeField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceProductCodesFdaProductCode {
            private string productCodeField;

            private string productCodeNameField;

            public string productCode {
                get {
                    return this.productCodeField;
                }
                set {
                    this.productCodeField = value;
                }
            }

            public string productCodeName {
                get {
                    return this.productCodeNameField;
                }
                set {
                    this.productCodeNameField = value;
                }
            }
        }

        /// <summary>
        /// One entry of environmentalConditions. storageHandlingType names the condition, and
        /// storageHandlingHigh and storageHandlingLow give its bounds; either bound is null when
        /// its element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceStorageHandling {
            private string storageHandlingTypeField;

            private gudidDeviceStorageHandlingStorageHandlingHigh storageHandlingHighField;

            private gudidDeviceStorageHandlingStorageHandlingLow storageHandlingLowField;

            private string storageHandlingSpecialConditionTextField;

            public string storageHandlingType {
                get {
                    return this.storageHandlingTypeField;
                }
                set {
                    this.storageHandlingTypeField = value;
                }
            }

            public gudidDeviceStorageHandlingStorageHandlingHigh storageHandlingHigh {
                get {
                    return this.storageHandlingHighField;
                }
                set {
                    this.storageHandlingHighField = value;
                }
            }

            public gudidDeviceStorageHandlingStorageHandlingLow storageHandlingLow {
                get {
                    return this.storageHandlingLowField;
                }
                set {
                    this.storageHandlingLowField = value;
                }
            }

            /// <summary>
            /// IsNullable makes a null text write as xsi:nil. An empty element without that marker
            /// reads as an empty string rather than null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
            public string storageHandlingSpecialConditionText {
                get {
                    return this.storageHandlingSpecialConditionTextField;
                }
                set {
                    this.storageHandlingSpecialConditionTextField = value;
                }
            }
        }

        /// <summary>
        /// The bound is carried entirely in XML attributes. For example, storageHandlingHigh with
        /// unit="C" and value="25" gives unit "C" and value "25". The value stays text, so
        /// comparing it with the low bound needs parsing by the caller.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceStorageHandlingStorageHandlingHigh {
            private string unitField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string unit {
                get {
                    return this.unitField;
                }
                set {
                    this.unitField = value;
                }
            }

            /// <summary>
            /// The property is named value. Inside its own setter, value is the contextual keyword
            /// for the incoming argument, so this.valueField = value stores the argument and does
            /// not call the property again.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string value {
                get {
                    return this.valueField;
                }
                set {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// Same attribute layout as storageHandlingHigh, but a separate type. The two are not
        /// interchangeable in code even though they read identical XML.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceStorageHandlingStorageHandlingLow {
            private string unitField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string unit {
                get {
                    return this.unitField;
                }
                set {
                    this.unitField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string value {
                get {
                    return this.valueField;
                }
                set {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// deviceSterile and sterilizationPriorToUse are independent flags that default to false
        /// when absent. methodTypes is object without IsNullable, so a null value is left out on
        /// write, and listed methods stay untyped on read.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fda.gov/cdrh/gudid")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class gudidDeviceSterilization {
            private bool deviceSterileField;

            private bool sterilizationPriorToUseField;

            private object methodTypesField;

            public bool deviceSterile {
                get {
                    return this.deviceSterileField;
                }
                set {
                    this.deviceSterileField = value;
                }
            }

            public bool sterilizationPriorToUse {
                get {
                    return this.sterilizationPriorToUseField;
                }
                set {
                    this.sterilizationPriorToUseField = value;
                }
            }

            public object methodTypes {
                get {
                    return this.methodTypesField;
                }
                set {
                    this.methodTypesField = value;
                }
            }
        }

        /// <summary>
        /// Unqualified branch. With no namespace on this type, its productCode child and every
        /// descendant are expected in no namespace, unlike the gudid subtree.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodes {
            private resultProductCodesProductCode productCodeField;

            public resultProductCodesProductCode productCode {
                get {
                    return this.productCodeField;
                }
                set {
                    this.productCodeField = value;
                }
            }
        }

        /// <summary>
        /// Classification record. The Flag properties are strings, not bool, so whatever letters
        /// the reply uses are kept unparsed and cannot fail the read. deviceClass and
        /// submissionTypeID are byte and do fail on non-numeric or out-of-range text.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCode {
            private string productCodeField;

            private resultProductCodesProductCodePhysicalState physicalStateField;

            private byte deviceClassField;

            private string thirdPartyFlagField;

            private string definitionField;

            private byte submissionTypeIDField;

            private string reviewPanelField;

            private string gmpExemptFlagField;

            private resultProductCodesProductCodeTechnicalMethod technicalMethodField;

            private resultProductCodesProductCodeReviewCode reviewCodeField;

            private string lifeSustainSupportFlagField;

            private resultProductCodesProductCodeUnclassifiedReason unclassifiedReasonField;

            private string implantFlagField;

            private resultProductCodesProductCodeTargetArea targetAreaField;

            private resultProductCodesProductCodeRegulationNumber regulationNumberField;

            private string deviceNameField;

            private resultProductCodesProductCodeMedicalSpecialty medicalSpecialtyField;

            /// <summary>
            /// Same element name as the parent type's productCode property, but here it is a string
            /// holding the code, while the parent's property holds this whole record.
            /// </summary>
            public string productCode {
                get {
                    return this.productCodeField;
                }
                set {
                    this.productCodeField = value;
                }
            }

            /// <summary>
            /// Typed as a class holding only a nil attribute, so any text inside the physicalState
            /// element is not kept. Only the nil attribute survives a read.
            /// </summary>
            public resultProductCodesProductCodePhysicalState physicalState {
                get {
                    return this.physicalStateField;
                }
                set {
                    this.physicalStateField = value;
                }
            }

            /// <summary>
            /// byte accepts numeric text 0..255 only. An empty element or text outside that range
            /// aborts Deserialize with InvalidOperationException.
            /// </summary>
            public byte deviceClass {
                get {
                    return this.deviceClassField;
                }
                set {
                    this.deviceClassField = value;
                }
            }

            public string thirdPartyFlag {
                get {
                    return this.thirdPartyFlagField;
                }
                set {
                    this.thirdPartyFlagField = value;
                }
            }

            public string definition {
                get {
                    return this.definitionField;
                }
                set {
                    this.definitionField = value;
                }
            }

            /// <summary>
            /// Same byte limits as deviceClass. A missing element reads as 0, which cannot be told
            /// apart from an explicit 0.
            /// </summary>
            public byte submissionTypeID {
                get {
                    return this.submissionTypeIDField;
                }
                set {
                    this.submissionTypeIDField = value;
                }
            }

            public string reviewPanel {
                get {
                    return this.reviewPanelField;
                }
                set {
                    this.reviewPanelField = value;
                }
            }

            public string gmpExemptFlag {
                get {
                    return this.gmpExemptFlagField;
                }
                set {
                    this.gmpExemptFlagField = value;
                }
            }

            public resultProductCodesProductCodeTechnicalMethod technicalMethod {
                get {
                    return this.technicalMethodField;
                }
                set {
                    this.technicalMethodField = value;
                }
            }

            public resultProductCodesProductCodeReviewCode reviewCode {
                get {
                    return this.reviewCodeField;
                }
                set {
                    this.reviewCodeField = value;
                }
            }

            public string lifeSustainSupportFlag {
                get {
                    return this.lifeSustainSupportFlagField;
                }
                set {
                    this.lifeSustainSupportFlagField = value;
                }
            }

            public resultProductCodesProductCodeUnclassifiedReason unclassifiedReason {
                get {
                    return this.unclassifiedReasonField;
                }
                set {
                    this.unclassifiedReasonField = value;
                }
            }

            /// <summary>
            /// Text, not bool, so testing it means comparing the exact string the reply sends.
            /// </summary>
            public string implantFlag {
                get {
                    return this.implantFlagField;
                }
                set {
                    this.implantFlagField = value;
                }
            }

            public resultProductCodesProductCodeTargetArea targetArea {
                get {
                    return this.targetAreaField;
                }
                set {
                    this.targetAreaField = value;
                }
            }

            public resultProductCodesProductCodeRegulationNumber regulationNumber {
                get {
                    return this.regulationNumberField;
                }
                set {
                    this.regulationNumberField = value;
                }
            }

            public string deviceName {
                get {
                    return this.deviceNameField;
                }
                set {
                    this.deviceNameField = value;
                }
            }

            public resultProductCodesProductCodeMedicalSpecialty medicalSpecialty {
                get {
                    return this.medicalSpecialtyField;
                }
                set {
                    this.medicalSpecialtyField = value;
                }
            }
        }

        /// <summary>
        /// Carries one attribute named nil with no namespace setting, so it binds to an unqualified
        /// attribute of that name. An absent attribute reads as false, and a present one must be
        /// xs:boolean text.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCodePhysicalState {

            private bool nilField;

            /// <summary>
            /// Written as an attribute with no default declared, so serializing emits nil="false"
            /// even when the value is false.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool nil {
                get {
                    return this.nilField;
                }
                set {
                    this.nilField = value;
                }
            }
        }

        /// <summary>
        /// Same nil-only shape as resultProductCodesProductCodePhysicalState, but a separate type,
        /// so technicalMethod cannot share an instance with physicalState.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCodeTechnicalMethod {

            private bool nilField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool nil {
                get {
                    return this.nilField;
                }
                set {
                    this.nilField = value;
                }
            }
        }

        /// <summary>
        /// Nil-only type for reviewCode. A present element always yields an instance, and a missing
        /// one leaves the property null.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCodeReviewCode {

            private bool nilField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool nil {
                get {
                    return this.nilField;
                }
                set {
                    this.nilField = value;
                }
            }
        }

        /// <summary>
        /// Nil-only type for unclassifiedReason; any text inside the element is not kept.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCodeUnclassifiedReason {

            private bool nilField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool nil {
                get {
                    return this.nilField;
                }
                set {
                    this.nilField = value;
                }
            }
        }

        /// <summary>
        /// Nil-only type for targetArea, with the same read and write rules as the types above.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCodeTargetArea {

            private bool nilField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool nil {
                get {
                    return this.nilField;
                }
                set {
                    this.nilField = value;
                }
            }
        }

        /// <summary>
        /// Nil-only type for regulationNumber. Its content is not kept, only whether nil was set.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCodeRegulationNumber {

            private bool nilField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool nil {
                get {
                    return this.nilField;
                }
                set {
                    this.nilField = value;
                }
            }
        }

        /// <summary>
        /// Last nil-only type, used by medicalSpecialty. A missing element leaves the property
        /// null, while a present element always gives an instance whose nil is true or false.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class resultProductCodesProductCodeMedicalSpecialty {

            private bool nilField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool nil {
                get {
                    return this.nilField;
                }
                set {
                    this.nilField = value;
                }
            }
        }
    }
}
