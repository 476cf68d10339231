/*
 * Shape of the device registry's look-up reply (lookup.json by DI or UDI): the gudid device record
 * and product codes of NLMDevice.RootObject, plus the udi section the registry adds when a full
 * UDI was parsed (lot, serial number, dates).
 */
namespace RenbeLia
{
    public class NLMDeviceJSON
    {
        public class Rootobject : Models.NLMDevice.RootObject
        {
            public Udi udi { get; set; }
        }

        public class Udi
        {
            public string udi { get; set; }
            public string issuingAgency { get; set; }
            public string di { get; set; }
            public string lotNumber { get; set; }
            public string serialNumber { get; set; }
            public string manufacturingDate { get; set; }
            public string expirationDate { get; set; }
        }
    }
}
