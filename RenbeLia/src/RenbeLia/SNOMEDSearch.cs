/*
 * SNOMED body-site search for the "Other" body location: Execute shows the look-up dialog
 * (BEHOIMP SNOMED with the typed text) and returns the chosen term as
 * DTCode^SCTCode^DescText^EasyText, or "^^^" when cancelled.
 */
using System.Collections;
using MSC.VC.Common;
using RenbeLia.Models;

namespace RenbeLia
{
    public class SNOMEDSearch : Views.LookupDialog
    {
        public SNOMEDSearch() : base("SNOMED Search", "Body location (3 or more characters)")
        {
        }

        public string Execute(string search)
        {
            DTSSNOMEDItem item = Choose(search) as DTSSNOMEDItem;
            Dispose();
            return item == null ? "^^^" : item.RecordData;
        }

        protected override ArrayList Find(string text)
        {
            ArrayList lines = new ArrayList();
            VCInit.CallRPCList("BEHOIMP SNOMED", lines, text);
            return lines;
        }

        protected override object ToItem(string line) => new DTSSNOMEDItem(line);
    }
}
