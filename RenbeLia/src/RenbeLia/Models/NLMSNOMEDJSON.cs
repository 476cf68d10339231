/*
 * Shape of the device registry's SNOMED reply for a device identifier: a list of concepts, each
 * with its SNOMED CT identifier and name.
 */
using System.Collections.Generic;

namespace RenbeLia.Models.NLMSNOMEDJSON
{
    public class Rootobject
    {
        public List<Concept> concepts { get; set; }
    }

    public class Concept
    {
        public string snomedIdentifier { get; set; }
        public string snomedCTName { get; set; }
    }
}
