/*
 * Collects one implant entry for the current patient and saves it through the BEHOIMP SAVE remote
 * call. Form-level controls hold the shared facts: category, description, body location, implant
 * date, facility, implanter, problem, procedure and comment. Each device gets its own
 * NLMDeviceSummary in _devLst, shown as a tab in pvDevices and bound to the device panel through
 * bsNLMDevSummary, so list slots and tabs must stay index-aligned. A search sends the typed or
 * scanned identifier to the AccessGUDID lookup and fills the current summary. When a UMLS key is
 * set, it also gets a ticket-granting ticket, then a service ticket, and asks for SNOMED concepts.
 * Saving validates, builds an ImplantEntry with one ImplantedDevice per summary, serializes it to
 * XML and closes only when the call returns "1".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using RenbeLia.Models;
using RenbeLia.Models.NLMSNOMEDJSON;
using RenbeLia.Models.PatientImplantSave;
using MSC.VC.Common;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using DevCat = RenbeLia.Models.ImplantCategory;

namespace RenbeLia
{
    public partial class PatientImplantAdd : Form
    {
        private Models.NLMSNOMEDJSON.Rootobject _NLMSnomed = null;
        /// <summary>
        /// Serializer used only at save time to turn the ImplantEntry into XML before it is split
        /// into lines for the remote call.
        /// </summary>
        private XMLSerializer _ser = null;
        private NLMDeviceSummary _dsum = null;
        /// <summary>
        /// The chosen implant date; it starts as a fresh IMPDate and is replaced only when the date
        /// popup closes with a non-minimum value, and save converts it with ToFMDate.
        /// </summary>
        private IMPDate _implantDate = null;
        private Procedure _selectedProcedure = null;
        /// <summary>
        /// Popup content hosted by peImplantDate; ConfigureImplant links the two and bounds its
        /// calendar between the patient's birth date and the host's current date.
        /// </summary>
        private ImpreciseDateContainer _idcImplant = null;
        /// <summary>
        /// Filled by FetchPatientProblems and used as the data source of cboProblem, so a selected
        /// combo item's bound object is one of these problems.
        /// </summary>
        private List<PatientProblem> _patientProblems = null;
        /// <summary>
        /// One summary per device tab, in tab order; BtnSearch_Click, btnDeviceRemove_Click and
        /// pvDevices_SelectedPageChanged all index this list by the tab's position, so adding or
        /// removing must touch both together.
        /// </summary>
        private List<NLMDeviceSummary> _devLst = null;
        /// <summary>
        /// Only used by the constructor to pick the window title.
        /// </summary>
        private Constants.viewEditMode _mode;
        private GeneralLookupItem gliFacility = null;
        /// <summary>
        /// Reused buffer for the body-location call; UpdateBodyLocationPickList clears it before
        /// each fill so results from an earlier category never carry over.
        /// </summary>
        ArrayList tmpLst = null;
        /// <summary>
        /// Body locations for the selected category plus one "Other" entry; rebuilt on every
        /// category change.
        /// </summary>
        private List<DTSSNOMEDItem> _DTSPickList = null;
        /// <summary>
        /// Result of preparing the encounter at construction; when true the default implanter is
        /// the encounter's provider instead of the empty "0^" item.
        /// </summary>
        private bool visitPrepared = false;
        /// <summary>
        /// Index of the last committed body location, used to restore the selection when an "Other"
        /// SNOMED search is cancelled; set to -1 whenever the picklist is rebuilt.
        /// </summary>
        private int BodyLocIndex = 0;
        /// <summary>
        /// Tracks whether the comment popup is open so btnPopEditor_Click can toggle it; every
        /// close path sets it back to false so the next click opens the popup.
        /// </summary>
        private bool popComment = false;
        /// <summary>
        /// Constructor
        /// </summary>
        public PatientImplantAdd(Constants.viewEditMode mode, List<DevCat> devcat)
        {
            // Must run first: every following line configures controls that InitializeComponent
            // creates.
            InitializeComponent();
            _ser = new XMLSerializer();
            _implantDate = new IMPDate();
            _selectedProcedure = new Procedure();
            _idcImplant = new ImpreciseDateContainer();
            _patientProblems = new List<PatientProblem>();
            _devLst = new List<NLMDeviceSummary>();
            gliFacility = new GeneralLookupItem();
            tmpLst = new ArrayList();
            _DTSPickList = new List<DTSSNOMEDItem>();
            // Prepares the encounter with the SVCAllPro option; the same encounter's Prepared
            // state later decides whether the procedure box is enabled and whether a visit string
            // is sent at save.
            visitPrepared = VCInit.VCEncounter().Prepare(CSS_Encounter.TxOptionFlags.SVCAllPro);
            Text += " for " + VCInit.VCPatient().Name;
            // The red key warning shows only when no UMLS key is configured; in that case
            // RetrieveSNOMEDInfoFromNLMForDevice returns null at once and the SNOMED fields stay
            // empty.
            lblUMLSKey.Visible = string.IsNullOrEmpty(Constants.UMLSAPIKey);
            _mode = mode;
            // The title is replaced rather than appended, so in Edit, View and ViewEdit modes the
            // " for <patient>" suffix added just above is lost.
            if(_mode.In(Constants.viewEditMode.Edit, Constants.viewEditMode.View, Constants.viewEditMode.ViewEdit))
                {
                    Text = "View/Edit Implantable Device";
                }
            // The caller's categories feed the combo, with IEN as the value; SelectedIndex -1
            // leaves no category chosen, which Validate reports as missing, and the index guard in
            // cboDeviceType_SelectedIndexChanged means no body-location call happens yet.
            cboDeviceType.DataSource = devcat;
            cboDeviceType.DisplayMember = "DisplayName";
            cboDeviceType.ValueMember = "IEN";
            cboDeviceType.SelectedIndex = -1;
            // SortStyle None keeps the categories in the order the caller passed them.
            cboDeviceType.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;

            // The facility defaults to the signed-in site, built as "handle^long name"; keeping
            // the item in Tag lets save write it as "IEN;AUTTLOC(|Name" instead of the bare text
            // form.
            GeneralLookupItem fac = GeneralLookupItem.GetItem(VCInit.VCSite().Handle.ToString() + "^" + VCInit.VCSite().LongName);
            stbFacility.Text = fac.Name;
            stbFacility.Tag = fac;
            //set the procedure control
            Procedure p = Procedure.GetProcedure("^0^", Constants.CodeSet.NONE);
            stbProcedure.Text = p.Desc;
            // The Tag holds a procedure with CodeSet.NONE; save skips any procedure whose CodeSet
            // is NONE, so an untouched procedure box sends no procedure at all.
            stbProcedure.Tag = p;

            pvDevices.ViewElement.StripButtons &= ~Telerik.WinControls.UI.StripViewButtons.Close;

            // Placeholder implanter used when the encounter was not prepared; otherwise it is
            // replaced by a lookup item built from the encounter provider's number and name joined
            // by MFunctions.U.
            GeneralLookupItem impr = new GeneralLookupItem("0^");
            if( visitPrepared)
            {
                impr = GeneralLookupItem.GetItem(VCInit.VCEncounter().Provider.ToString() + MFunctions.U
                                                 + VCInit.VCEncounter().ProviderName);
            }
            stbImplanterOverall.Text = impr.Name;
            // Keeping the item in Tag lets save write "IEN;VA(200|Name"; if Tag were null only "|"
            // plus the text would be sent.
            stbImplanterOverall.Tag = impr;
            // The device list starts empty, so no device panel content is bound until the user
            // clicks Add a Device.
            bsNLMDevSummary.DataSource = _devLst;
            bsNLMDevSummary.Position = 0;

            // The three search boxes are read-only and get their values only from lookups, so they
            // are tinted like the other read-only fields.
            stbFacility.TextBoxElement.TextBoxItem.BackColor = SystemColors.ControlLight;
            stbImplanterOverall.TextBoxElement.TextBoxItem.BackColor = SystemColors.ControlLight;
            stbProcedure.TextBoxElement.TextBoxItem.BackColor = SystemColors.ControlLight;
            // Order matters here: the problem list is loaded before UpdateControls so that its
            // empty-selection text reset sees the final combo state.
            ConfigureImplant();
            FetchPatientProblems();
            UpdateControls();
            ConfigureDatePickers();
            // The procedure box needs a prepared encounter; when it is disabled the label tooltip
            // explaining that a visit is needed is shown, and save sends an empty VisitStr.
            stbProcedure.Enabled = VCInit.VCEncounter().Prepared;
            lblProcedure.ShowItemToolTips = !stbProcedure.Enabled;
        }

        /// <summary>
        /// Gives both device date pickers the same calendar setup: a fast step of 12 months,
        /// zoomable headers, a footer with a Today button, a reset of zoom on every opening, and
        /// free-form typed dates. The designer also wires DatePicker_Opening to these pickers, so
        /// read-only pickers still refuse to open.
        /// </summary>
        private void ConfigureDatePickers()
                {
                    dtpExpirationDate.DateTimePickerElement.Calendar.FastNavigationStep = 12;
                    dtpExpirationDate.DateTimePickerElement.Calendar.HeaderNavigationMode = Telerik.WinControls.UI.HeaderNavigationMode.Zoom;
                    dtpExpirationDate.DateTimePickerElement.Calendar.ShowFooter = true;
                    dtpExpirationDate.DateTimePickerElement.Calendar.TodayButton.Click += CalendarTodayButton_Click;
                    dtpExpirationDate.Opening += Calendar_Opening;
                    dtpExpirationDate.DateTimePickerElement.TextBoxElement.MaskType = Telerik.WinControls.UI.MaskType.FreeFormDateTime;
                    ///Place the year view in the calendar. How convenient.
                    dtpManufDate.DateTimePickerElement.Calendar.FastNavigationStep = 12;
                    dtpManufDate.DateTimePickerElement.Calendar.HeaderNavigationMode = Telerik.WinControls.UI.HeaderNavigationMode.Zoom;
                    dtpManufDate.DateTimePickerElement.Calendar.ShowFooter = true;
                    dtpManufDate.DateTimePickerElement.Calendar.TodayButton.Click += CalendarTodayButton_Click;
                    dtpManufDate.Opening += Calendar_Opening;
                    dtpManufDate.DateTimePickerElement.TextBoxElement.MaskType = Telerik.WinControls.UI.MaskType.FreeFormDateTime;
                }
        /// <summary>
        /// Puts the calendar back to zoom level 0 each time it opens, instead of keeping whatever
        /// level the user last zoomed to.
        /// </summary>
        private void Calendar_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((RadDateTimePicker)sender).DateTimePickerElement.Calendar.ZoomLevel = 0;
        }

        /// <summary>
        /// The calendar footer's Today button puts today's date into the picker it belongs to.
        /// </summary>
        private void CalendarTodayButton_Click(object sender, EventArgs e)
        {
            foreach (RadDateTimePicker dtp in new[] { dtpExpirationDate, dtpManufDate })
            {
                if (dtp.DateTimePickerElement.Calendar.TodayButton == sender)
                {
                    dtp.Value = DateTime.Today;
                }
            }
        }

        /// <summary>
        /// Asks the BEHOIMP PTPROB call for the patient's problems and parses each returned line
        /// with PatientProblem.GetPatientProblem. The local tmpLst hides the field of the same
        /// name, so the body-location buffer is untouched.
        /// </summary>
        private void FetchPatientProblems()
        {
            # region "Load Patient Problems and populate the Problem Control"
            ArrayList tmpLst = new ArrayList();

            VCInit.CallRPCList("BEHOIMP PTPROB", tmpLst, VCInit.VCPatient().Handle);
            // Cleared before refilling so a repeated call cannot list a problem twice.
            _patientProblems.Clear();

            for (int i = 0; i < tmpLst.Count; i++)
            {
                _patientProblems.Add(PatientProblem.GetPatientProblem(tmpLst[i].ToString()));
            }
            cboProblem.DataSource = _patientProblems;
            cboProblem.DisplayMember = "DisplayName";
            cboProblem.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
            cboProblem.ValueMember = "IEN";
            cboProblem.SelectedIndex = -1;
            // With no problems the combo is disabled and shows "No Problems Recorded"; save only
            // writes AssociatedProblem when an index above -1 is selected, so nothing is sent in
            // that case.
            if (_patientProblems.Count < 1)
            {
                cboProblem.NullText = "No Problems Recorded";
                cboProblem.Enabled = false;
                cboProblem.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDown;
            }
            #endregion
        }

        /// <summary>
        /// Links the popup editor and its container both ways. It then limits the calendar so a
        /// date after today's host date or before the patient's birth date cannot be picked.
        /// </summary>
        private void ConfigureImplant()
        {
            #region "Configure Date imprecise date picker control"
            peImplantDate.SetAssociatedControlRuntime(_idcImplant);
            _idcImplant.parent = peImplantDate;
            _idcImplant.calImpreciseDate.RangeMaxDate = VCInit.VCSession().HostDateTime.Date;
            _idcImplant.calImpreciseDate.RangeMinDate = VCInit.VCPatient().DOB;
            // An implant date equal to IMPDate.MinValue shows as an empty box, which Validate then
            // reports as a missing implant date.
            peImplantDate.Text = _implantDate == IMPDate.MinValue ? string.Empty : _implantDate.Display;
            #endregion
        }

        /// <summary>
        /// Returns the raw JSON text from AccessGUDID, or "" when the request fails with a
        /// WebException. Any other exception passes up to BtnSearch_Click.
        /// </summary>
        private string RetrieveDeviceInfoFromNLM(string DeviceId, bool silent = false)
        {
            string lookup = string.Empty;
            // Both settings are process-wide on ServicePointManager, so they also apply to the
            // SNOMED and login requests made later.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // An identifier longer than 23 characters is sent as a full UDI; anything shorter is
            // sent as a device identifier.
            if(DeviceId.Length > 23)
            {
                lookup = Constants.GUDIDAddress + "/api/v2/devices/lookup.json?udi=";
             }
            else
            {
                lookup = Constants.GUDIDAddress + "/api/v2/devices/lookup.json?di=";
                // A 16-character value loses its first two characters, leaving 14 for the di
                // query; values of any other length are sent unchanged.
                DeviceId = DeviceId.Length == 16 ? DeviceId.Substring(2, DeviceId.Length - 2) : DeviceId;
            }
            // Escaped, so a UDI's '+', '&' or '#' reaches the registry as scanned.
            lookup = lookup + Uri.EscapeDataString(DeviceId);
            var webClient = new WebClient();
            try
                { lookup = Convert.ToString(webClient.DownloadString(lookup));}
            catch (WebException e)
                {
                    // With silent set, no warning is shown; BtnSearch_Click passes silent: true so
                    // only its own "not found" message appears.
                    if (!silent) {Utility.ShowWarning("NLM Device Lookup failed to find the identifier.\r\nMessage: " + e.Message, "Item not found");}
                    lookup = "";
                }
            return lookup;
        }

        private void tbProductId_TextChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Keeps button states and the empty-device placeholder in step with the current text and
        /// tab count. Called after text changes, device adds and removals, and from the
        /// constructor.
        /// </summary>
        private void UpdateControls()
        {
            // Search is enabled only when an identifier has been typed or scanned into a device's
            // tab.
            btnSearch.Enabled = tbProductID.Text.Length > 0 && pvDevices.Pages.Count > 0;
            // Clears leftover typed text when no problem is actually selected.
            if(cboProblem.SelectedIndex < 0)
            { cboProblem.Text = string.Empty;}
            // set the visibility of the deviceInfo container
            btnDeviceRemove.Enabled = pvDevices.Pages.Count > 0;
            // The manual-entry toggle is offered only while at least one device tab exists, the
            // same condition that enables Remove.
            tcbHistorical.Visible = btnDeviceRemove.Enabled;
            var noDevices = pvDevices.Pages.Count < 1;
            pvDevices.Visible = !noDevices;
            lblNoDevices.Visible = noDevices;
            // With no tabs the placeholder label fills its area; once a tab exists it goes back to
            // its designer layout and hides.
            lblNoDevices.Dock = noDevices ? DockStyle.Fill : DockStyle.None;
        }

        private string RetrieveSingleUseTicket(string apiKey)
        {
            /// ContentType is application/x-www-form-urlencoded
            /// the apiKey is passed as plain text in the request body
            var request = (HttpWebRequest)WebRequest.Create(Constants.UTSLoginAddress + "/cas/v1/api-key");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = apiKey.Length;
            var writer = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
            writer.Write(apiKey);
            writer.Close();
            try
            {
                var reader = new StreamReader(request.GetResponse().GetResponseStream());
                var response = reader.ReadToEnd();
                MessageBox.Show("response: " + response);
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Looks up the current tab's identifier and copies the result onto that tab's
        /// NLMDeviceSummary. The rebound controls then show the new values and all tabs are
        /// retitled. It needs a selected tab whose index matches its summary's slot in _devLst.
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            NLMDeviceJSON.Rootobject scanResult = new NLMDeviceJSON.Rootobject();
            _NLMSnomed = new Models.NLMSNOMEDJSON.Rootobject();
            VCInit.StatusText("Contacting National Library of Medicine...");
            int pgInx;
            string deviceJson = RetrieveDeviceInfoFromNLM(tbProductID.Text.ToString(), silent: true);
            pgInx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
            _dsum = _devLst[pgInx];
            _devLst[pgInx] = _dsum;
            // The typed identifier is stored on the summary, and save passes it on as SearchValue.
            _dsum.SearchValue = tbProductID.Text.ToString();
            if (deviceJson != string.Empty)
            {
                // PopulateObject fills the existing scanResult in place from the JSON text.
                Newtonsoft.Json.JsonConvert.PopulateObject(deviceJson, scanResult);
                // The helper returns the primary device ID and its issuing agency joined by
                // MFunctions.U. Piece 1 feeds both the SNOMED lookup and Device_ID; piece 2
                // becomes the agency.
                string devIDissuingagency = NLMSupport.GetPrimaryDevID_Agency(scanResult.gudid.device.identifiers);
                Models.NLMSNOMEDJSON.Rootobject NLMSnomed = RetrieveSNOMEDInfoFromNLMForDevice(devIDissuingagency.Piece(MFunctions.U, 1));
                _dsum.Brand_Name = scanResult.gudid.device.brandName;
                _dsum.Company_Name = scanResult.gudid.device.companyName;
                // Only the first product code and first GMDN term are used; without product codes
                // the name and class become "Unknown".
                _dsum.Device_Name = scanResult.productCodes != null ? scanResult.productCodes[0].deviceName : "Unknown";
                _dsum.Device_Class = scanResult.productCodes != null ? scanResult.productCodes[0].deviceClass : "Unknown";
                _dsum.Device_Description = scanResult.gudid.device.deviceDescription;
                _dsum.Catalog_Number = scanResult.gudid.device.catalogNumber;
                _dsum.Device_Count = scanResult.gudid.device.deviceCount.ToString();
                _dsum.Device_ID = devIDissuingagency.Piece(MFunctions.U, 1);
                _dsum.Device_ID_IssuingAgency = devIDissuingagency.Piece(MFunctions.U, 2);
                _dsum.GMDN_PT_Definition = scanResult.gudid.device.gmdnTerms.gmdn[0].gmdnPTDefinition;
                _dsum.GMDN_PT_Name = scanResult.gudid.device.gmdnTerms.gmdn[0].gmdnPTName;
                _dsum.HCT_P_ID = scanResult.gudid.device.deviceHCTP;
                // When the response has no udi section, lot, serial and UDI are empty and both
                // dates are DateTime.MinValue. At save a date whose FileMan form is "0.0" is sent
                // as an empty string.
                _dsum.Lot_Batch_Number = scanResult.udi != null ? scanResult.udi.lotNumber : string.Empty;
                _dsum.Manufactured_Date = scanResult.udi != null ? Helpers.ParseDateTimeString(scanResult.udi.manufacturingDate) : DateTime.MinValue;
                _dsum.Serial_Number = scanResult.udi != null ? scanResult.udi.serialNumber : string.Empty;
                _dsum.Expiration_Date = scanResult.udi != null ? Helpers.ParseDateTimeString(scanResult.udi.expirationDate) : DateTime.MinValue;
                _dsum.Device_UDI = scanResult.udi != null ? scanResult.udi.udi.ToString() : string.Empty;
                _dsum.Version_Model_Number = scanResult.gudid.device.versionModelNumber;
                _dsum.MRI_Safety = scanResult.gudid.device.MRISafetyStatus;
                _dsum.Contains_Latex = scanResult.gudid.device.labeledContainsNRL;
               // Only the first concept is kept; a null result, from a missing key or a failed
               // lookup, or an empty concept list clears both SNOMED fields.
               if (NLMSnomed != null && NLMSnomed.concepts?.Any() == true)
                {
                    _dsum.SNOMED_CT_ID = NLMSnomed.concepts[0].snomedIdentifier;
                    _dsum.SNOMED_CT_NAME = NLMSnomed.concepts[0].snomedCTName;
                }
               else
                {
                    _dsum.SNOMED_CT_ID = string.Empty;
                    _dsum.SNOMED_CT_NAME = string.Empty;
                }
                // ResetBindings(false) pushes the changed values into the bound controls.
                // RenamePages then turns this tab's "Unknown(n)" into "Brand/Model(n)", which
                // clears the Unknown check in Validate.
                bsNLMDevSummary.ResetBindings(false);
                RenamePages();
            }
            else
            {
                // An empty response means nothing was found; the identifier box is cleared so the
                // user can rescan or type it again.
                Utility.ShowInfo("Specified Product was not found.\r\nRe-Scan identifier, Enter Manually or Cancel");
                tbProductID.Text = string.Empty;
            }
            // The status bar is cleared on both branches.
            VCInit.StatusText("");
        }
        private void NLMDeviceControlsReset()
        {
            stbImplanter.Tag = null;
            stbImplanter.Text = string.Empty;
            tbLot_Batch.Text = string.Empty;
            tbManufacturer.Text = string.Empty;
            tbMRISafety.Text = string.Empty;
            tbProduct_BrandName.Text = string.Empty;
            tbSerialNum.Text = string.Empty;
            tbSnomedCTDesc.Text = string.Empty;
            tbSnomedID.Text = string.Empty;
            tbVersion_Model.Text = string.Empty;
            dtpExpirationDate.Value = DateTime.MinValue;
            dtpManufDate.Value = DateTime.MinValue;
            cbHCTP.Checked = false;
            cbLatex.Checked = false;
            tbGMDNName.Text = string.Empty;
        }

        /// <summary>
        /// Returns SNOMED concepts for a device ID through three requests. First it gets a
        /// ticket-granting ticket, reusing the cached one when activeTGT allows. Next it gets a
        /// service ticket from that TGT, then calls the AccessGUDID snomed endpoint with the ticket
        /// and di. It returns null without a key, without a service ticket or on a WebException;
        /// otherwise it returns the object, which may have no concepts, and the caller checks that.
        /// </summary>
        private Models.NLMSNOMEDJSON.Rootobject RetrieveSNOMEDInfoFromNLMForDevice(string devID)
        {
            if(string.IsNullOrEmpty(Constants.UMLSAPIKey))
                { return null;}
            Models.NLMSNOMEDJSON.Rootobject NLMSnomed = new Models.NLMSNOMEDJSON.Rootobject();
            Models.WebSupportClient restClient = new WebSupportClient();
            string tgt = string.Empty;
            string resp = string.Empty;
            string devLookup = Constants.GUDIDAddress + "/api/v2/devices/snomed?";

            //does a valid TGT exist?
            if(activeTGT())
                { //yes
                // The cached TGT is reused so a login is not needed for every search within the
                // reuse window.
                tgt = Constants.UMLS_TGT;
                }
            else
                { // no
                tgt = string.Empty;
                // Logs in by posting the key as form data; WebSupportClient carries the method,
                // endpoint, content type and body for makeRequest.
                restClient.httpMethod = httpAction.POST;
                restClient.apiKey = Constants.UMLSAPIKey;
                restClient.endPoint = Constants.UTSLoginAddress + "/cas/v1/api-key";
                restClient.contentType = "application/x-www-form-urlencoded";
                restClient.contentData = @"apikey=" + restClient.apiKey;
                resp = restClient.makeRequest();
                // A reply containing "errorMessages" is taken as a rejected key; the error is
                // shown and resp is emptied so no TGT is parsed from it.
                if (resp.Contains("errorMessages"))
                {
                    Utility.ShowError("The SNOMED Lookup failed.\r\n\r\nCheck the UMLS API Key value in the\r\nBEHOIMP UMLS API KEY parameter.");
                    resp = string.Empty;
                }
                if (resp != string.Empty)
                {
                    // The login reply is HTML, and the TGT is the action URL of its form, pulled
                    // out by GetFormAction.
                    tgt = GetFormAction(resp);
                    if(tgt != string.Empty)
                    {
                        // The assignment time is what activeTGT measures its 7.5-hour reuse window
                        // from.
                        Constants.UMLS_TGT_Assignment_Datetime = DateTime.Now;
                        Constants.UMLS_TGT = tgt;
                    }
                }
            }
            // With no TGT, login failed or no form action was found, the method skips the lookup
            // and returns the empty object.
            if (tgt != string.Empty)
            {// with the TGT in hand, get th ticket
                restClient.httpMethod = httpAction.POST;
                restClient.endPoint = tgt;
                restClient.contentType = "application/x-www-form-urlencoded";
                restClient.contentData = "service=http://umlsks.nlm.nih.gov";
                resp = restClient.makeRequest();
                // GetTicket posts the service name to the TGT URL and returns the response body,
                // which is the single-use service ticket placed in the query below.
                resp = GetTicket(tgt, "service=http://umlsks.nlm.nih.gov");
                // GetTicket has already shown why no ticket came back; the lookup needs one.
                if (resp == string.Empty)
                    { return null;}

                // The final query looks like ".../snomed?ticket=<service ticket>&di=<device ID>".
                devLookup = devLookup + "ticket=" + resp + "&di=" + devID;
                var webClient = new WebClient();
                try
                { 
                    devLookup = Convert.ToString(webClient.DownloadString(devLookup));
                    if ( devLookup != "" )
                        { Newtonsoft.Json.JsonConvert.PopulateObject(devLookup, NLMSnomed);
                          // Returns early only when at least one concept came back; an empty reply
                          // falls through to the empty object at the end.
                          if (NLMSnomed.concepts?.Any() == true)
                                { return NLMSnomed;}
                        }
                    }
                catch (WebException)
                { Utility.ShowWarning("SNOMED lookup for device failed.", "SNOMED Lookup");
                  return null;}
                }
            return NLMSnomed;
        }

        /// <summary>
        /// True only when a TGT is cached and it was assigned less than 7.5 hours ago. For example,
        /// a TGT assigned at 09:00 is reused until 16:30, and the first lookup after that logs in
        /// again.
        /// </summary>
        private bool activeTGT()
        {
            DateTime Time_to_Live = Constants.UMLS_TGT_Assignment_Datetime.AddHours(7.5);
            if (!string.IsNullOrEmpty(Constants.UMLS_TGT) )
                {
                  if (Time_to_Live > DateTime.Now)
                        {return true;}
                }
            return false;
        }

        /// <summary>
        /// Posts form-urlencoded data to the given URI and returns the response body. On any
        /// exception it shows the message and returns "", and the caller then skips the lookup.
        /// </summary>
        private string GetTicket(string uri, string data)
        {
            /// ContentType is application/x-www-form-urlencoded
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength uses the character count, which equals the byte count because the
            // writer encodes as ASCII.
            request.ContentLength = data.Length;
            var writer = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
            writer.Write(data);
            writer.Close();
            string resp = string.Empty;
            try
            {
                var reader = new StreamReader(request.GetResponse().GetResponseStream());
                resp = reader.ReadToEnd();
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return resp;
        }

        /// <summary>
        /// Parses the login reply as HTML and returns the action attribute of the first form that
        /// has a non-empty one; "" is returned when there is no form or every form's action is
        /// empty.
        /// </summary>
        private string GetFormAction(string resp)
        {
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(resp);
            foreach (HtmlAgilityPack.HtmlNode form in htmlDoc.DocumentNode.SelectNodes("//form") ?? Enumerable.Empty<HtmlAgilityPack.HtmlNode>())
            {
                string action = form.GetAttributeValue("action", "");
                if (action != string.Empty)
                   { return action;}
            }
            return "";
        }

        /// <summary>
        /// Puts the new comment at the top of the preview and restyles the whole preview. It then
        /// closes the popup; save itself sends only tbNewComment.Text.
        /// </summary>
        private void BtnEditorSave_Click(object sender, EventArgs e)
        {
            popEditor.Text = "Comment entered";
            btnPopEditor.Text = "Comment entered";
            // Each save adds five history steps: the insert plus four formatting changes. Undoing
            // five first rolls back the previous save's preview, so only the latest comment shows.
            for(int i = 0 ; i < 5 ; i ++)
                { reComments.Document.History.Undo();}         ///Clear revision markers
            reComments.RichTextBoxElement.Document.CaretPosition.SetPosition(new Telerik.WinForms.Documents.Model.PointF(0f, 0f));  ///Bug makes us do this
            // The trailing line break separates the comment from anything below it in the preview.
            reComments.Insert(tbNewComment.Text + "\r\n");
            reComments.Document.Selection.SelectAll();
            reComments.ChangeFontFamily(new Telerik.WinControls.RichTextEditor.UI.FontFamily("Segoe UI"));
            reComments.ChangeFontSize(11.25);
            reComments.ChangeParagraphLineSpacing(1, Telerik.WinForms.Documents.Model.LineSpacingType.AtLeast);
            reComments.ChangeParagraphSpacingAfter(5);
            // Clearing the selection after formatting leaves no highlighted text in the read-only
            // preview.
            reComments.Document.Selection.Clear();
            popEditor.PopupEditorElement.ClosePopup();
        }

        /// <summary>
        /// Resets the button captions. If the user does not keep an earlier saved comment, it
        /// empties the text and rolls back that save's five history steps.
        /// </summary>
        private void BtnEditorDiscard_Click(object sender, EventArgs e)
        {
         try{
            popEditor.Text = "Add comment";
            btnPopEditor.Text = "Add comment";
            // The question is asked only when something was saved before (history can undo) and
            // the text box still holds text.
            if (reComments.Document.History.CanUndo && tbNewComment.TextLength > 0
                 && !Utility.Confirm("Do you want to keep the previously saved comment?"))
                 {
                   tbNewComment.Text = string.Empty;
                   for(int i = 0 ; i < 5 ; i ++)
                       { reComments.Document.History.Undo();}         ///Clear revision markers
                 }
             }
         finally{  popEditor.PopupEditorElement.ClosePopup();
                      popComment = false;}
        }

        private void TbNewComment_TextChanged(object sender, EventArgs e)
        {
            // Save stays disabled for an empty comment, so an empty line is never inserted into
            // the preview.
            btnEditorSave.Enabled = tbNewComment.TextLength > 0;
        }

        private void PopEditor_PopupOpened(object sender, EventArgs e)
        {
            tbNewComment.Focus(); 
        }


        /// <summary>
        /// Switches the device panel between lookup mode and manual entry; checked makes the device
        /// fields editable with a window background and hides the search, barcode and SNOMED
        /// description controls. The checkbox starts hidden, and tcbHistorical_ToggleStateChanged
        /// does the same switch from the toolbar.
        /// </summary>
        private void CbHistorical_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            lblSnomedCTDesc.Visible = !cbHistorical.Checked;
            tbSnomedCTDesc.Visible = !cbHistorical.Checked;
            btnSearch.Visible = !cbHistorical.Checked;
            btnUDI.Visible = !cbHistorical.Checked;
            btnDI.Visible = !cbHistorical.Checked;
            radBarcode1.Visible = !cbHistorical.Checked;
            tbManufacturer.ReadOnly = !cbHistorical.Checked;
            tbManufacturer.BackColor = tbManufacturer.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbProduct_BrandName.ReadOnly = !cbHistorical.Checked;
            tbProduct_BrandName.BackColor = tbProduct_BrandName.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbGMDNName.ReadOnly = !cbHistorical.Checked;
            tbGMDNName.BackColor = tbGMDNName.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbDeviceDesc.ReadOnly = !cbHistorical.Checked;
            tbDeviceDesc.BackColor = tbDeviceDesc.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbVersion_Model.ReadOnly = !cbHistorical.Checked;
            tbVersion_Model.BackColor = tbVersion_Model.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbLot_Batch.ReadOnly = !cbHistorical.Checked;
            tbLot_Batch.BackColor = tbLot_Batch.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbSerialNum.ReadOnly = !cbHistorical.Checked;
            tbSerialNum.BackColor = tbSerialNum.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            dtpManufDate.ReadOnly = !cbHistorical.Checked;
            dtpManufDate.BackColor = dtpManufDate.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            dtpExpirationDate.ReadOnly = !cbHistorical.Checked;
            dtpExpirationDate.BackColor = dtpManufDate.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            cbHCTP.ReadOnly = !cbHistorical.Checked;
            tbMRISafety.ReadOnly = !cbHistorical.Checked;
            tbMRISafety.BackColor = tbMRISafety.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            cbLatex.ReadOnly = !cbHistorical.Checked;
        }

        private void btnDI_Click(object sender, EventArgs e)
        {
            //if DI, performs better if the issuer information is stripped off.
            tbProductID.Text = "08717648200274";
        }

        /// <summary>
        /// Builds and sends the entry only after ValidateSave passes, so a failed validation leaves
        /// everything as typed.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {

            ArrayList tmpArr = new ArrayList();
            if (ValidateSave())
            {
                VCInit.StatusText("Saving implant information...");
                string exDate = string.Empty;
                string manDate = string.Empty;
                string impDate = string.Empty;
                ImplantEntry snd = new ImplantEntry();
                snd.Devices = new List<ImplantedDevice>();
                // The patient handle is converted to an unsigned number; a non-numeric handle
                // would throw here.
                snd.PatientDFN = Convert.ToUInt32(VCInit.VCPatient().Handle);
                // Validate already guarantees a category is selected, so SelectedItem is not null
                // here.
                snd.Category = ((ImplantCategory)cboDeviceType.SelectedItem.DataBoundItem).IEN;
                // The visit string goes only when the procedure box is enabled, which follows
                // whether the encounter was prepared.
                snd.VisitStr = stbProcedure.Enabled ? VCInit.VCEncounter().VisitStr : "";
                // "M" marks manually entered device data and "L" marks looked-up data, following
                // the toolbar toggle.
                snd.EntryMethod = tcbHistorical.isChecked ? "M" : "L";
                if(cboProblem.SelectedIndex > -1)
                    { snd.AssociatedProblem = ((PatientProblem)cboProblem.SelectedItem.DataBoundItem).IEN.ToString();}
                snd.Description = tbImplantDesc.Text;
                // cboBodyLocation is bound to bsBodyLocation, so Current is the selected location;
                // its RecordData is sent as is.
                snd.BodyLocation = cboBodyLocation.SelectedIndex > -1 ? ((DTSSNOMEDItem)bsBodyLocation.Current).RecordData : "";
                snd.Comment = tbNewComment.Text;
                int ienProv = VCInit.VCEncounter().Provider;
                // Falls back to the signed-in user when the encounter has no provider number above
                // zero.
                snd.ProviderIEN = ienProv > 0 ? ienProv : VCInit.VCUser().Handle;
                snd.ImplantDate = _implantDate.ToFMDate().ToString();

                // A facility chosen by lookup is sent as "IEN;AUTTLOC(|Name"; plain text is sent
                // as "|Name" with no number.
                if (stbFacility.Tag != null)
                { GeneralLookupItem gli = (GeneralLookupItem)stbFacility.Tag;
                  snd.ImplantFacility = gli.IEN.ToString()
                                   + ";AUTTLOC(|"
                                   + gli.Name;
                }
                else { snd.ImplantFacility =  "|" + stbFacility.Text.ToString();}
                if (stbImplanterOverall.Tag != null)
                {
                    GeneralLookupItem gli = (GeneralLookupItem)stbImplanterOverall.Tag;
                    snd.ImplantedByValue = gli.IEN.ToString()
                                           + ";VA(200|"
                                           + gli.Name;
                }
                else { snd.ImplantedByValue = "|" + stbImplanterOverall.Text.ToString(); }
                if (cboProblem.SelectedIndex > -1)
                {snd.AssociatedProblem = ((PatientProblem)cboProblem.SelectedItem.DataBoundItem).IEN.ToString();}
                if (stbProcedure.Tag != null)
                 { Procedure p = (Procedure)stbProcedure.Tag;
                    // Only a real procedure is sent, as "CodeSet|Code"; the placeholder from the
                    // constructor has CodeSet.NONE and is skipped.
                    if (p.CodeSet != Constants.CodeSet.NONE)
                     { snd.Procedure = p.CodeSet.ToString()
                                       + "|"
                                       + p.Code.ToString();}
                }
/// Need to add other devices to the ImplantDevice to process it.
            foreach (NLMDeviceSummary ds in _devLst)
            {
                    // One ImplantedDevice per summary, in tab order, so the saved device order
                    // matches the tabs.
                    ImplantedDevice imdev = new ImplantedDevice();
                    DeviceImplantedBy dimp = new DeviceImplantedBy();
                    imdev.SNOMED_CT_DESC = ds.SNOMED_CT_NAME;
                    imdev.SNOMED_CT_CODE = ds.SNOMED_CT_ID;
                    imdev.BrandName = ds.Brand_Name;
                    imdev.CompanyName = ds.Company_Name;
                    string expDate = DateFunctions.DateToFMDateStr(ds.Expiration_Date);
                    // A FileMan date string is split at "." to keep only the date part; "0.0"
                    // stands for no date and is sent as "".
                    imdev.ExpirationDate = expDate == "0.0" ? "" : expDate.Piece(".", 1);
                    string manfdate = DateFunctions.DateToFMDateStr(ds.Manufactured_Date);
                    imdev.ManufacturedDate = manfdate == "0.0" ? "" : manfdate.Piece(".", 1);
                    imdev.GMDN_PT_Name = ds.GMDN_PT_Name;
                    imdev.HCTP = ds.HCT_P_ID;
                    imdev.LatexWarning = ds.Contains_Latex;
                    imdev.Description = ds.Device_Description;
                    imdev.ID = ds.Device_ID;
                    imdev.ID_Issuing_Agency = ds.Device_ID_IssuingAgency;
                    imdev.Name = ds.Device_Name;
                    imdev.UDI = ds.Device_UDI;
                    imdev.Lot_Batch = ds.Lot_Batch_Number;
                    imdev.SerialNumber = ds.Serial_Number;
                    imdev.Version_Model = ds.Version_Model_Number;
                    imdev.MRI_Safety_Info = ds.MRI_Safety;
                    imdev.SearchValue = ds.SearchValue;
                    imdev.GMDN_PT_Name = ds.GMDN_PT_Name;
                    dimp.IEN = ds.ImplantedByIEN;
                    dimp.Name = ds.ImplantedByName;
                    imdev.ImplantedBy = dimp;
                    snd.Devices.Add(imdev);
                }
            // The entry is serialized, formatted, then split into an array of lines because the
            // save call takes the XML as a list.
            string xml = Helpers.FormatXml(_ser.Serialize<ImplantEntry>(snd));
            string[] bits = Helpers.SplitStringToArray(xml);
            string rtn = VCInit.CallRPCStr("BEHOIMP SAVE", new object[] { bits });
            // Only "1" counts as success and closes the form with OK; any other reply is shown as
            // the error and the form stays open for correction.
            if(rtn == "1")
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else {Utility.ShowWarning("Unable to store information.\r\nError: " + rtn);}
            VCInit.StatusText("");
            }
        }
        /// <summary>
        /// Appends one message per broken rule to AnErrMsg, so every problem is reported together.
        /// The rules are: a category, a description and an implant date are required. No device tab
        /// may still be "Unknown". A body location of "Other" is not allowed.
        /// </summary>
        private void Validate(ref string AnErrMsg)
        {
            if(cboDeviceType.SelectedIndex < 0)
                { Utility.AppendText(ref AnErrMsg, "Device Category is missing.");}
            if( string.IsNullOrEmpty(tbImplantDesc.Text))
                { Utility.AppendText(ref AnErrMsg, "Implant Description is missing.");}
            if( string.IsNullOrEmpty(peImplantDate.Text))
                { Utility.AppendText(ref AnErrMsg, "An Implant date must be specified.");}
            if(IsUnknownPages())
                { Utility.AppendText(ref AnErrMsg, "There are device entries lacking a value in the Brand Name field denoted by 'Unknown' in the tab text.");}
            // "Other" is only the placeholder that starts a SNOMED search; leaving it selected
            // means no real location was chosen.
            if(cboBodyLocation.SelectedIndex > -1 && cboBodyLocation.Text.Equals("Other"))
                {Utility.AppendText(ref AnErrMsg, "A Body Location of 'Other' is not valid.");}

        }

        /// <summary>
        /// Returns false and shows every collected reason in one error box when any rule failed;
        /// true means save may proceed.
        /// </summary>
        private bool ValidateSave()
        {
            string valErrMsg = string.Empty;
            Validate(ref valErrMsg);
            if (valErrMsg != string.Empty)
            {
                Utility.ShowError("This implantable device cannot be saved for the following reason(s):\r\n\r\n" + valErrMsg,
                    "Unable to Save Device");
                return false;
            }
            return true;
        }
        /// <summary>
        /// A tab is "Unknown" when its summary has no brand name, the title RenamePages and
        /// GetPageName give such tabs, so a device that was neither looked up nor filled in blocks
        /// saving.
        /// </summary>
        private bool IsUnknownPages()
        {
            bool isUnknown = false;
            foreach(RadPageViewPage p in pvDevices.Pages)
            {
                if(p.Text.StartsWith("Unknown"))
                    {isUnknown = true;break;}
            }
        return isUnknown;
        }

        private void btnUDI_Click(object sender, EventArgs e)
        {
            tbProductID.Text = "%3D%2F08717648200274%3D%2C000025%3DA99971312345600%3D>014032%3D%7D013032%26%2C1000000000000XYZ123";
        }
        private void PatientDeviceAdd_Shown(object sender, EventArgs e)
        {
        }

        private void btnOkImpreciseDate_Click(object sender, EventArgs e)
        {
        }

        private void btnCancelImpreciseDate_Click(object sender, EventArgs e)
        {
            peImplantDate.PopupEditorElement.ClosePopup();
        }

        private void peImpreciseDate_PopupClosed(object sender, Telerik.WinControls.UI.RadPopupClosedEventArgs args)
        {
            // The date is taken only when the popup produced a non-null value other than
            // IMPDate.MinValue; closing without a choice keeps the previous date and text.
            if (_idcImplant.impValue != null && _idcImplant.impValue != IMPDate.MinValue)
            {
                IMPDate imp = _idcImplant.impValue;
                if (imp != null)
                {
                    peImplantDate.Text = imp.Display;
                    _implantDate = imp;
                }
            }
        }

        private void peImplantDate_PopupOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A precise date preselects and focuses that day in the calendar; an imprecise date
            // leaves the calendar as it is.
            if (!string.IsNullOrEmpty(_implantDate.Display))
            {
                if (!_implantDate.Imprecise)
                {
                    _idcImplant.calImpreciseDate.SelectedDate = _implantDate.DateTime;
                    _idcImplant.calImpreciseDate.FocusedDate = _implantDate.DateTime;
                }
            }
            // Focus goes to the text part of the popup so a date can be typed right away.
            _idcImplant.tbValue.Focus();
        }

        private void DatePicker_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A read-only picker refuses to open, so in lookup mode the registry dates cannot be
            // changed from the calendar.
            e.Cancel = ((RadDateTimePicker)sender).ReadOnly;
        }

        private void DatePicker_KeyDown(object sender, KeyEventArgs e)
        {}

        private void cboProblem_SelectedIndexChanging(object sender, PositionChangingCancelEventArgs e)
        {
            // Clears any typed text while no problem is selected.
            if (cboProblem.SelectedIndex < 0)
            { cboProblem.Text = string.Empty;}
        }
        /// <summary>
        /// The lookup dialog fills p through its ref parameter while it is constructed. A result
        /// with a description replaces the text and Tag; an empty result leaves the earlier
        /// procedure in place.
        /// </summary>
        private void stbProcedure_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {
            Procedure p = new Procedure();
            RenbeLia.Views.ProcedureLookup dlg = new RenbeLia.Views.ProcedureLookup(stbProcedure.Text, ref p);
            dlg.Dispose();
            if (p != null && !string.IsNullOrEmpty(p.Desc))
            {
                stbProcedure.Text = p.Desc;
                stbProcedure.Tag = p;
            }
        }

        /// <summary>
        /// Turns on change tracking so inserted comment text is underlined in black; selecting all
        /// and clearing leaves the preview with no active selection.
        /// </summary>
        private void PatientDeviceAdd_Load(object sender, EventArgs e)
        {
            reComments.IsTrackChangesEnabled = true;
            reComments.RichTextBoxElement.TrackChangesOptions.Insert.Decoration = Telerik.WinForms.Documents.Model.Revisions.RevisionDecoration.Underline;
            reComments.RichTextBoxElement.TrackChangesOptions.Insert.ColorOptions = new Telerik.WinForms.Documents.Model.Revisions.RevisionColor(System.Drawing.Color.Black);
            reComments.Document.Selection.SelectAll();
            reComments.Document.Selection.Clear();
        }

        /// <summary>
        /// Adds a blank summary and its tab together to keep their indexes aligned. The tab title
        /// is numbered from 1, so the third device becomes index 2 titled "Unknown(3)".
        /// ResetBindings(true) is used because the list's shape changed, then the binding moves to
        /// the new slot.
        /// </summary>
        private void btnDeviceAdd_Click(object sender, EventArgs e)
        {
            NLMDeviceSummary ds = new NLMDeviceSummary();
            _devLst.Add(ds);
            int pgNumber = _devLst.Count - 1;
            RadPageViewPage p = new RadPageViewPage("Unknown(" + (pgNumber + 1).ToString() + ")");
            p.Tag = ds;
            pvDevices.Pages.Add(p);
            pvDevices.SelectedPage = p;
            bsNLMDevSummary.ResetBindings(true);
            bsNLMDevSummary.Position = pgNumber;
            tbProductID.Select();
            UpdateControls();
        }

        /// <summary>
        /// Moves the binding to the slot matching the selected tab, so the device panel shows that
        /// tab's summary.
        /// </summary>
        private void pvDevices_SelectedPageChanged(object sender, EventArgs e)
        {
            int pgInx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
            bsNLMDevSummary.Position = pgInx;
        }

        /// <summary>
        /// Removes the selected tab and its summary at the same index, asking first unless the tab
        /// is still "Unknown". Removing the tab raises PageRemoved, which retitles the remaining
        /// tabs.
        /// </summary>
        private void btnDeviceRemove_Click(object sender, EventArgs e)
        {
            if (pvDevices.SelectedPage != null)
            {
                if (pvDevices.SelectedPage.Text.StartsWith("Unknown") || Utility.Confirm("Are you sure you want to delete " + pvDevices.SelectedPage.Text))
                {
                    int pgInx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
                    pvDevices.Pages.RemoveAt(pgInx);
                    _devLst.RemoveAt(pgInx);
                    // After removal the binding follows whichever tab is now selected, or goes to
                    // -1 when none is left.
                    if (pvDevices.SelectedPage != null)
                    { pgInx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
                      bsNLMDevSummary.Position = pgInx;}
                    else
                    { bsNLMDevSummary.Position = -1;}
                }
            }
            else
            { bsNLMDevSummary.Position = -1;}
            bsNLMDevSummary.ResetBindings(false);
            UpdateControls();
        }

        /// <summary>
        /// Retitles every tab from its own summary using its current position. After removing the
        /// second of three tabs, the old "Brand/Model(3)" becomes "Brand/Model(2)".
        /// </summary>
        private void RenamePages()
        {
            foreach (RadPageViewPage p in pvDevices.Pages)
            {
                int pgInx = pvDevices.Pages.IndexOf(p);
                NLMDeviceSummary dsum = (NLMDeviceSummary)p.Tag;
                p.Text = string.IsNullOrEmpty(dsum.Brand_Name) ? "Unknown(" + (pgInx + 1).ToString() + ")"
                                                               : dsum.Brand_Name + "/" + dsum.Version_Model_Number + "(" + (pgInx + 1).ToString() + ")";
            }
        }
        /// <summary>
        /// Builds the title from the brand and model text boxes, which show the current binding
        /// position's summary, so it gives a correct title only for the selected tab.
        /// </summary>
        private string GetPageName(RadPageViewPage pg)
        {
            int pgInx = pvDevices.Pages.IndexOf(pg);
            NLMDeviceSummary dsum = (NLMDeviceSummary)pg.Tag;
            if (!string.IsNullOrEmpty(tbProduct_BrandName.Text))
                { return tbProduct_BrandName.Text + "/" + tbVersion_Model.Text + "(" + (pgInx + 1).ToString() + ")"; }
            return "Unknown(" + (pgInx + 1).ToString() + ")";
        }
        private void RenameSelectedPage(RadPageViewPage pg)
        {
            pg.Text = GetPageName(pg);
        }
        private void pvDevices_PageRemoved(object sender, Telerik.WinControls.UI.RadPageViewEventArgs e)
        {
            RenamePages();
            UpdateControls();
        }

        /// <summary>
        /// Runs a person lookup only when text was typed; a found person is stored on the current
        /// summary as its ImplantedBy. No result clears the box and its Tag, and the binding is
        /// refreshed in both cases.
        /// </summary>
        private void stbImplanter_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {   if (stbImplanter.Text.Length > 0)
            {   GeneralLookupItem gli = new GeneralLookupItem();
                RenbeLia.Views.GeneralLookup dlg = new RenbeLia.Views.GeneralLookup("200^" + stbImplanter.Text.ToString() + "^^^^^I Y>.99^^.01;53.5", ref gli, "New Person Lookup", "Search Value");
                dlg.Dispose();
                if (gli != null && !string.IsNullOrEmpty(gli.Name))
                    {   string ien = gli.IEN.ToString();
                        NLMDeviceSummary.DeviceImplantedByClass dimc = new NLMDeviceSummary.DeviceImplantedByClass(){IEN = Convert.ToUInt32(ien), Name = gli.Name};
                        ((NLMDeviceSummary)bsNLMDevSummary.Current).ImplantedBy = dimc;
                }
                else
                {///Clear what may be there
                    stbImplanter.Text = string.Empty;
                    stbImplanter.Tag = null;
                }
            }
            bsNLMDevSummary.ResetBindings(false);
        }

        private void stbImplanter_TextChanged(object sender, EventArgs e)
        {
            // Only a change typed by the user drops the Tag, so a person chosen earlier no longer
            // counts once the name is edited.
            if (stbImplanter.TextBoxElement.TextBoxItem.IsFocused)
            {   //tbvalue control received a change in value through a user action
                stbImplanter.Tag = null;
            }
        }

        /// <summary>
        /// Opens a facility lookup seeded with the current text; only a result with a name replaces
        /// the text and Tag, otherwise the previous facility, by default the local site, stays.
        /// </summary>
        private void stbFacility_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {
            GeneralLookupItem gli = new GeneralLookupItem();
            //GeneralLookup const search values provide the file number (before the "^")
            //string input,ref GeneralLookupItem giReturned, string dlgCaption, string prompt, bool validateExit
            RenbeLia.Views.GeneralLookup dlg = new RenbeLia.Views.GeneralLookup("9999999.06^" + stbFacility.Text.ToString() + "^^^^^^^.01;.0799", ref gli, "Facility Lookup", "Facility Name", true);
            dlg.Dispose();
            if (gli != null && !string.IsNullOrEmpty(gli.Name))
            {
                stbFacility.Text = gli.Name;
                stbFacility.Tag = gli;
            }
        }

        private void cboDeviceType_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // The DisplayMember check keeps the constructor's DataSource assignment from loading
            // body locations before the combo is fully set up.
            if (!string.IsNullOrEmpty(cboDeviceType.DisplayMember) && cboDeviceType.SelectedIndex > -1)
            {UpdateBodyLocationPickList();}
        }

        /// <summary>
        /// Asks BEHOIMP GETBLOCS for the selected category's body locations and parses each line
        /// into a DTSSNOMEDItem. It adds an "Other" entry, sorts by EasyText, binds the list and
        /// leaves nothing selected.
        /// </summary>
        private void UpdateBodyLocationPickList()
        {
            tmpLst.Clear();
            VCInit.CallRPCList("BEHOIMP GETBLOCS", tmpLst, ((ImplantCategory)cboDeviceType.SelectedItem.DataBoundItem).IEN);
            _DTSPickList.Clear();
            bsBodyLocation.ResetBindings(false);
            foreach ( string s in tmpLst)
            {
                DTSSNOMEDItem dsti = new DTSSNOMEDItem(s);
                _DTSPickList.Add(dsti);
            }
            // "Other" is always present so a location outside the category's list can be found
            // through a SNOMED search.
            _DTSPickList.Add(DTSSNOMEDItem.GetDTSSNOMEDItem("^^Other^Other"));
            List<DTSSNOMEDItem> dtsSortedPickList = _DTSPickList.OrderBy(o => o.EasyText).ToList();
            bsBodyLocation.DataSource = dtsSortedPickList;
            cboBodyLocation.DataSource = bsBodyLocation;
            cboBodyLocation.DisplayMember = "EasyText";
            cboBodyLocation.ValueMember = "SCTCode";
            bsBodyLocation.ResetBindings(false);
            cboBodyLocation.SelectedIndex = -1;
            cboBodyLocation.Enabled = true;
            // The new list has nothing selected, so there is no earlier choice to restore if an
            // "Other" search is cancelled.
            BodyLocIndex = -1;
   }

        private void radBarcode1_Click(object sender, EventArgs e)
        {
            // Clicking the barcode image puts focus in the identifier box so scanner input lands
            // there.
            tbProductID.Select();
        }

        private void lblViewUDI_DI_Buttons_Click(object sender, EventArgs e)
        {
            // The UDI and DI test buttons cannot be toggled while manual entry is on.
            if(tcbHistorical.isChecked)
                  {return;}
            btnUDI.Visible = !btnUDI.Visible;
            btnDI.Visible = !btnDI.Visible;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button's DialogResult would close the form; setting None when the user
            // does not confirm keeps it open.
            if (!Utility.Confirm("Are you sure you want to leave without saving"))
            {DialogResult = DialogResult.None;}
        }

        /// <summary>
        /// Clearing the TGT makes activeTGT return false, so the next SNOMED lookup logs in again.
        /// </summary>
        private void radLabel1_Click(object sender, EventArgs e)
        {
             //Clear the stored TGT so that the next SNOMED lookup retrieves a new one.
            Constants.UMLS_TGT = string.Empty;
        }

        /// <summary>
        /// Choosing "Other" starts a SNOMED search. A result not starting with "^^^" is kept: its
        /// third piece is copied into the fourth, the display text, and the location is selected,
        /// added first if it is not listed. A cancelled search restores the last committed choice.
        /// </summary>
        private void cboBodyLocation_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if(((DTSSNOMEDItem)cboBodyLocation.SelectedItem).EasyText.Equals("Other"))
            {
                string entry = string.Empty;
                SNOMEDSearch lookup = new SNOMEDSearch();
                entry = lookup.Execute("");
                if(!entry.StartsWith("^^^"))
                {
                    //Correct the dislay name (ienCIEN)
                    MFunctions.SetPiece(ref entry, MFunctions.U, entry.Piece(MFunctions.U, 3), 4, 4);
                    // Check availability in the existing picklist
                    DTSSNOMEDItem item = DTSSNOMEDItem.GetDTSSNOMEDItem(entry);
                    //check to see if it is already in the display list
                    int ndx = ((List<DTSSNOMEDItem>)bsBodyLocation.List).FindIndex(listItem => listItem.EasyText.Equals(item.EasyText));
                    // An already listed location with the same EasyText is selected instead of
                    // being added twice.
                    if (ndx > -1)
                        {cboBodyLocation.SelectedIndex = ndx;}
                    else
                        {
                            // The new item is added, the list is re-sorted, and the new item's
                            // index is looked up in the sorted list before being selected.
                            bsBodyLocation.Add(item);
                            //Sort it
                            List<DTSSNOMEDItem> sortList = ((List<DTSSNOMEDItem>)bsBodyLocation.DataSource).OrderBy(o => o.EasyText)
                                                                                  .ToList();
                            bsBodyLocation.DataSource = sortList;
                            int ndx1 = sortList.FindIndex(listItem => listItem.EasyText.Equals(item.EasyText));
                            //make it reflect changes in the source data list.
                            bsBodyLocation.ResetBindings(true);
                            //Now, update the display
                            cboBodyLocation.SelectedIndex = ndx1;
                        }
                }
           else{ // Canceled entry
                 // Cancelling restores the last committed index when the list has more than the
                 // "Other" entry. For example, with [A, B, Other] and B chosen, a cancelled search
                 // goes back to index 1.
                 if(cboBodyLocation.Items.Count > 1)
                    {cboBodyLocation.SelectedIndex = BodyLocIndex;}
                 else
                    {cboBodyLocation.SelectedIndex = -1;}
               }
            }
   // Every commit, not only "Other" searches, records the index that a later cancelled search will
   // return to.
   BodyLocIndex = cboBodyLocation.SelectedIndex;
        }

        /// <summary>
        /// Person lookup for the overall implanter; only a result with a name replaces the text and
        /// the Tag that save turns into "IEN;VA(200|Name".
        /// </summary>
        private void stbImplanterOverall_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {
            GeneralLookupItem gli = new GeneralLookupItem();
            RenbeLia.Views.GeneralLookup dlg = new RenbeLia.Views.GeneralLookup("200^" + stbImplanterOverall.Text.ToString() + "^^^^^I Y>.99^^.01;53.5", ref gli, "New Person Lookup", "Implanter Name", true);
            dlg.Dispose();
            if (gli != null && !string.IsNullOrEmpty(gli.Name))
            {
                stbImplanterOverall.Text = gli.Name;
                stbImplanterOverall.Tag = gli;
            }
        }

        private void stbImplanterOverall_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uses popComment to decide whether a click opens or closes the comment popup, then flips
        /// it.
        /// </summary>
        private void btnPopEditor_Click(object sender, EventArgs e)
                { if(popComment)
                    {popEditor.PopupEditorElement.ClosePopup();
                     popComment = false;}
                  else
                     {popEditor.PopupEditorElement.ShowPopup();
                      popComment = true;}
        }

        private void btnPopEditor_Leave(object sender, EventArgs e)
        {
            // Leaving the button closes the popup and resets the flag so the next click opens it
            // again.
            popEditor.PopupEditorElement.ClosePopup();
            popComment = false;
        }
        private void popEditor_PopupClosed(object sender, Telerik.WinControls.UI.RadPopupClosedEventArgs args)
        {
             // Any close, however it happens, resets the flag so the button's next click opens the
             // popup.
             popComment = false;
        }

        private void tcbHistorical_ToggleStateChanged(Object sender, EventArgs e)
        {
  
            // Checked means device data is entered by hand: lookup controls are hidden and the
            // device fields become editable with a window background. Unchecked makes them
            // read-only and greyed again. Save sends "M" or "L" from this state.
            lblSnomedCTDesc.Visible = !tcbHistorical.isChecked;
            tbSnomedCTDesc.Visible = !tcbHistorical.isChecked;
            btnSearch.Visible = !tcbHistorical.isChecked;
            radBarcode1.Visible = !tcbHistorical.isChecked;
            tbManufacturer.ReadOnly = !tcbHistorical.isChecked;
            tbManufacturer.BackColor = tbManufacturer.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbProduct_BrandName.ReadOnly = !tcbHistorical.isChecked;
            tbProduct_BrandName.BackColor = tbProduct_BrandName.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbGMDNName.ReadOnly = !tcbHistorical.isChecked;
            tbGMDNName.BackColor = tbGMDNName.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbDeviceDesc.ReadOnly = !tcbHistorical.isChecked;
            tbDeviceDesc.BackColor = tbDeviceDesc.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbVersion_Model.ReadOnly = !tcbHistorical.isChecked;
            tbVersion_Model.BackColor = tbVersion_Model.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbLot_Batch.ReadOnly = !tcbHistorical.isChecked;
            tbLot_Batch.BackColor = tbLot_Batch.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            tbSerialNum.ReadOnly = !tcbHistorical.isChecked;
            tbSerialNum.BackColor = tbSerialNum.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            dtpManufDate.ReadOnly = !tcbHistorical.isChecked;
            dtpManufDate.BackColor = dtpManufDate.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            dtpExpirationDate.ReadOnly = !tcbHistorical.isChecked;
            dtpExpirationDate.BackColor = dtpManufDate.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            cbHCTP.ReadOnly = !tcbHistorical.isChecked;
            tbMRISafety.ReadOnly = !tcbHistorical.isChecked;
            tbMRISafety.BackColor = tbMRISafety.ReadOnly ? SystemColors.ControlLight : SystemColors.Window;
            cbLatex.ReadOnly = !tcbHistorical.isChecked;
        }

        private void BrandNameControl_TextChanged(object sender, EventArgs e)
        {
            // Wired to both the brand and model text boxes, so typing either during manual entry
            // retitles the selected tab and can clear its "Unknown" state.
            RenameSelectedPage(pvDevices.SelectedPage);
        }
    }
}
