/*
 * Device registry calls shared by the implant forms: look a device up by DI or UDI (raw JSON
 * text), pick the primary identifier and its issuing agency, and fetch a device's SNOMED concepts
 * through the login service (API key -> ticket-granting ticket, reused 7.5 hours -> single-use
 * service ticket). Addresses come from Constants.GUDIDAddress and Constants.UTSLoginAddress.
 */
using System;
using System.Linq;
using System.Net;
using MSC.VC.Common;
using RenbeLia.Models;

namespace RenbeLia
{
    public static class NLMSupport
    {
        /// <summary>
        /// Text longer than 23 characters is sent as a UDI, shorter as a DI (a 16-character DI
        /// loses its 2-character prefix), escaped for the query. Returns "" when the registry does
        /// not answer with the device.
        /// </summary>
        public static string RetrieveDeviceInfoFromNLM(string DeviceId, bool silent = false)
        {
            string lookup = Constants.GUDIDAddress + "/api/v2/devices/lookup.json?";
            if (DeviceId.Length > 23)
                lookup += "udi=" + Uri.EscapeDataString(DeviceId);
            else
                lookup += "di=" + Uri.EscapeDataString(DeviceId.Length == 16 ? DeviceId.Substring(2) : DeviceId);
            try
            {
                return new WebClient().DownloadString(lookup);
            }
            catch (WebException e)
            {
                if (!silent)
                    Utility.ShowWarning("NLM Device Lookup failed to find the identifier.\r\nMessage: " + e.Message, "Item not found");
                return "";
            }
        }

        /// <summary>
        /// "deviceId^issuingAgency" of the identifier typed Primary, or of the first one.
        /// </summary>
        public static string GetPrimaryDevID_Agency(Models.NLMDevice.Identifiers identifiers)
        {
            Models.NLMDevice.Identifier id = identifiers?.identifier?.FirstOrDefault(i => i.deviceIdType == "Primary")
                                      ?? identifiers?.identifier?.FirstOrDefault();
            return id == null ? MFunctions.U : id.deviceId + MFunctions.U + id.deviceIdIssuingAgency;
        }

        /// <summary>
        /// Null without an API key or when the look-up fails; otherwise the concepts found (maybe
        /// none).
        /// </summary>
        public static Models.NLMSNOMEDJSON.Rootobject RetrieveSNOMEDInfoFromNLMForDevice(string devID)
        {
            if (string.IsNullOrEmpty(Constants.UMLSAPIKey))
                return null;
            Models.NLMSNOMEDJSON.Rootobject snomed = new Models.NLMSNOMEDJSON.Rootobject();
            if (string.IsNullOrEmpty(Constants.UMLS_TGT) || Constants.UMLS_TGT_Assignment_Datetime.AddHours(7.5) <= DateTime.Now)
            {
                WebSupportClient client = new WebSupportClient
                {
                    endPoint = Constants.UTSLoginAddress + "/cas/v1/api-key",
                    contentType = contentType.urlencoded,
                    contentData = "apikey=" + Constants.UMLSAPIKey
                };
                string resp = client.makeRequest();
                if (resp.Contains("errorMessages"))
                {
                    Utility.ShowError("The SNOMED Lookup failed.\r\n\r\nCheck the UMLS API Key value in the\r\nBEHOIMP UMLS API KEY parameter.");
                    return snomed;
                }
                HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
                html.LoadHtml(resp);
                string tgt = html.DocumentNode.SelectNodes("//form")?.Select(f => f.GetAttributeValue("action", "")).FirstOrDefault(a => a != "") ?? "";
                if (tgt == "")
                    return snomed;
                Constants.UMLS_TGT = tgt;
                Constants.UMLS_TGT_Assignment_Datetime = DateTime.Now;
            }
            try
            {
                string ticket = new WebSupportClient
                {
                    endPoint = Constants.UMLS_TGT,
                    contentType = contentType.urlencoded,
                    contentData = "service=http://umlsks.nlm.nih.gov"
                }.makeRequest();
                string json = new WebClient().DownloadString(Constants.GUDIDAddress + "/api/v2/devices/snomed?ticket=" + ticket + "&di=" + devID);
                if (json != "")
                    Newtonsoft.Json.JsonConvert.PopulateObject(json, snomed);
            }
            catch (WebException)
            {
                Utility.ShowWarning("SNOMED lookup for device failed.", "SNOMED Lookup");
                return null;
            }
            return snomed;
        }
    }
}
