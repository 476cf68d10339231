/*
 * Drives a modal dialog that loads one stored implant entry, lets the user change its category,
 * body site, problem, procedure, facility, implanter, dates, comments and device list, and sends
 * the result back as XML through the "BEHOIMP UPDATE" RPC. The constructor fills every control in
 * a fixed order: encounter, implant date, inactive panel, problems, body sites, device bindings,
 * then comments. Devices live in _devLst, and each one also has a page in pvDevices whose Tag
 * points at the same summary. List index and page index are kept equal, and the selection, removal
 * and lookup handlers all depend on that. Most edit handlers call ControlValueChanged to turn Save
 * on, and the Shown handler turns it off again after setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MSC.VC.Common;
using static MSC.VC.Common.MFunctions;
using VC = MSC.VC;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using RenbeLia.Models;
using Newtonsoft.Json;
using RenbeLia.Views;
using RichTextBoxElement = Telerik.WinControls.RichTextEditor.UI.RichTextBoxElement;
using LineSpacingType = Telerik.WinForms.Documents.Model.LineSpacingType;
using Telerik.WinForms.Documents.Model.Revisions;
using static RenbeLia.Models.PatientImplants_XML;
using Procedure = RenbeLia.Models.Procedure;
using NLMSNOMEDJSON = RenbeLia.Models.NLMSNOMEDJSON;
using RenbeLia.Models.PatientImplantSave;
using System.Xml.Serialization;
using HtmlAgilityPack;

namespace RenbeLia
{
    public partial class PatientImplantViewEdit : Form
    {
        /// <summary>
        /// Starts as the mode passed in, and cbEditForm can later force it to Edit.
        /// </summary>
        private Constants.viewEditMode _mode;
        /// <summary>
        /// The stored entry being edited. It supplies the initial values and the IEN, patient and
        /// visit that are sent back on save.
        /// </summary>
        private Models.PatientImplants_XML.ImplantEntry _obj;
        /// <summary>
        /// The implant date shown in peImplantDate. It changes only when the date popup closes with
        /// a real value, and save sends it converted with ToFMDate.
        /// </summary>
        private IMPDate _implantDate;
        /// <summary>
        /// One summary per device, kept in the same order as the pvDevices pages, so index N here
        /// is page N. It is bound through bsDeviceInfo.
        /// </summary>
        private List<NLMDeviceSummary> _devLst = new List<NLMDeviceSummary>();
        private Procedure _selectedProcedure = new Procedure();
        /// <summary>
        /// The imprecise-date editor hosted inside the peImplantDate popup. Its impValue is read
        /// back when the popup closes.
        /// </summary>
        private ImpreciseDateContainer _idcImplant = new ImpreciseDateContainer();
        private GeneralLookupItem gliFacility = new GeneralLookupItem();
        /// <summary>
        /// The summary that the last NLM lookup filled. It is always the entry at the selected
        /// page's index.
        /// </summary>
        private NLMDeviceSummary _dsum;
        private XMLSerializer _ser = new XMLSerializer();
        private List<PatientProblem> _patientProblems = new List<PatientProblem>();
        /// <summary>
        /// Holds the raw strings that the "BEHOIMP GETBLOCS" RPC returns when the body-location
        /// list is rebuilt.
        /// </summary>
        private ArrayList tmpLst = new ArrayList();
        /// <summary>
        /// Backing list for the body-location drop-down: the category's sites, an "Other" entry,
        /// and the saved site if the category list lacks it.
        /// </summary>
        private List<DTSSNOMEDItem> _DTSPickList = new List<DTSSNOMEDItem>();
        private NLMSNOMEDJSON.Rootobject _NLMSnomed;
        /// <summary>
        /// Holds the encounter's Prepared state after construction. A new device gets the encounter
        /// provider as implanter only when this is true.
        /// </summary>
        private bool visitPrepared;
        /// <summary>
        /// True while UpdateBodyLocationPickList rebuilds the list, so that a committed "Other"
        /// selection does not open the SNOMED search during the rebuild.
        /// </summary>
        private bool dropListBuildFlag = false;
        /// <summary>
        /// The last accepted body-location index. It is used to restore the selection when an
        /// "Other" search ends with no term.
        /// </summary>
        private int BodyLocIndex;
        /// <summary>
        /// Tracks whether the comment popup is open, so that btnPopEditor can act as a toggle.
        /// </summary>
        private bool popComment = false;

        private System.ComponentModel.IContainer components;
        private RadCheckBox cbHistorical;
        private RadDropDownList cboDeviceType;
        private RadLabel lblTopography;
        private RadLabel lblImplatedDate;
        private RadLabel lblFacility;
        private RadLabel lblProblem;
        private RadLabel lblProcedure;
        private RadLabel lblComments;
        private RadButton btnSave;
        private RadButton btnCancel;
        private RadRichTextEditor reComments;
        private RadPopupEditor popEditor;
        private RadPopupContainer popNewCommentEditor;
        private RadButton btnEditorDiscard;
        private RadButton btnEditorSave;
        private RadTextBox tbNewComment;
        private RadPanel pnlInactive;
        private RadDropDownList cboInactiveReason;
        private RadDateTimePicker dtpInactiveDate;
        private RadCheckBox cbInactive;
        private BindingSource bsImplant;
        private BindingSource bsDeviceInfo;
        private BindingSource bsComments;
        /// <summary>
        /// Receives the stored comment lines in AddDataBindings. Its Text then seeds reComments.
        /// </summary>
        private RichTextBox rb1;
        private System.Windows.Forms.ToolTip toolTip1;
        private RadLabel lblEntryEdited;
        private RadPopupEditor peImplantDate;
        private SearchTextBox stbProcedure;
        private RadPanel pnlButtons;
        private RadPanel pnlDeviceControls;
        private RadLabel lblProductID;
        private RadLabel lblSnomedCTDesc;
        private RadTextBox tbSnomedCTDesc;
        private RadButton btnNLMSearch;
        private RadTextBox tbProductID;
        private RadLabel radLabel3;
        private ToolStrip tlsDevice;
        private ToolStripButton btnDeviceAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnDeviceRemove;
        private RadPageView pvDevices;
        private RadLabel lblImplantDesc;
        private RadTextBox tbImplantDesc;
        private RadLabel lblImplanter;
        private SearchTextBox stbImplanter;
        private System.Windows.Forms.Button btnDI;
        private System.Windows.Forms.Button btnUDI;
        private RadCheckBox cbLatex;
        private RadTextBox tbMRISafety;
        private RadLabel lblMRISafety;
        private RadCheckBox cbHCTP;
        private RadLabel lblManufDate;
        private RadLabel lblExpirationDate;
        private RadDateTimePicker dtpExpirationDate;
        private RadDateTimePicker dtpManufDate;
        private RadLabel lblSnomedID;
        private RadTextBox tbSnomedID;
        private RadLabel lblSerialNum;
        private RadTextBox tbSerialNum;
        private RadLabel lblVersion_Model;
        private RadLabel lblProduct_BrandName;
        private RadLabel lblLot_Batch;
        private RadLabel lblManufacturer;
        private RadTextBox tbVersion_Model;
        private RadTextBox tbLot_Batch;
        private RadTextBox tbProduct_BrandName;
        private RadTextBox tbManufacturer;
        private RadLabel lblUMLSKey;
        private RadLabel lblDeviceType;
        private RadDropDownList cboProblem;
        private SearchTextBox stbFacility;
        private RadCheckBox cbEditForm;
        private BindingSource bsBodyLocation;
        private RadBarcode radBarcode1;
        private RadLabel lblDeviceDesc;
        private RadTextBox tbDeviceDesc;
        private RadLabel lblNoDevices;
        private RadLabel lblViewUDI_DI_Buttons;
        private RadTextBox tbGMDNName;
        private RadLabel lblGMDNName;
        private RadLabel lblImplanterOverall;
        private SearchTextBox stbImplanterOverall;
        private System.Windows.Forms.ComboBox cboBodyLocation;
        private RadButton btnPopEditor;
        private ToolStripCheckBox tcbHistorical;

        /// <summary>
        /// Order matters here: the encounter is set up before the date and device defaults read it,
        /// and AddDataBindings fills rb1 before ConfigureCommentsControl copies rb1 into the rich
        /// editor.
        /// </summary>
        public PatientImplantViewEdit(Constants.viewEditMode mode, Models.PatientImplants_XML.ImplantEntry obj, List<ImplantCategory> devcat)
        {
            InitializeComponent();
            _mode = mode;
            _obj = obj;
            // An entry method whose text starts with "M" opens the dialog with the historical
            // check boxes already checked.
            cbHistorical.Checked = _obj.EntryMethod.StartsWith("M");
            tcbHistorical.checkBoxControl.Checked = cbHistorical.Checked;
            _implantDate = _obj.ImplantDate.IMPField;
            lblUMLSKey.Visible = String.IsNullOrEmpty(Constants.UMLSAPIKey);
            Text += " for " + VC.Common.VCInit.VCPatient().Name;
            // An entry with an existing visit reuses that visit as the encounter handle. Otherwise
            // a new encounter is prepared with the createEncounter and noRemind flags.
            if (_obj.Visit.IEN > 0)
            {
                VC.Common.VCInit.VCEncounter().Handle = Convert.ToInt32(_obj.Visit.IEN);
            }
            else
            {
                VC.Common.VCInit.VCEncounter().Prepare(CSS_Encounter.TxOptionFlags.createEncounter | CSS_Encounter.TxOptionFlags.noRemind);
            }
            // Prepare may leave the encounter unprepared, so the flag is read back here instead of
            // being assumed.
            visitPrepared = VC.Common.VCInit.VCEncounter().Prepared;
            ConfigureImplantDate();
            // An inactive date can never be later than the host's current date.
            dtpInactiveDate.MaxDate = VC.Common.VCInit.VCSession().HostDateTime.Date;

            // The entry counts as inactive whenever InactiveInfo is present. The panel then shows
            // checked but disabled, so the stored inactivation is displayed and cannot be changed.
            Boolean isInactive = _obj.InactiveInfo != null;
            pnlInactive.Visible = isInactive;
            cbInactive.Checked = isInactive;
            pnlInactive.Enabled = !cbInactive.Checked;
            if (!cbInactive.Checked)
                dtpInactiveDate.Value = dtpInactiveDate.MaxDate;
            else
            {
                // InactiveInfo is U-delimited: piece 1 is a date string converted by
                // FMDateStrToDate, and piece 2 is reason text that is matched against the reason
                // list by FindString.
                DateTime dateVal = DateFunctions.FMDateStrToDate(_obj.InactiveInfo.Piece(VC.Common.MFunctions.U, 1));
                dtpInactiveDate.Value = dateVal;
                cboInactiveReason.SelectedIndex = cboInactiveReason.DropDownListElement.FindString(_obj.InactiveInfo.Piece(VC.Common.MFunctions.U, 2));
            }
            FetchPatientProblems();

            // The body-location list depends on the category, so it is built from the stored
            // category before the category drop-down gets its data.
            UpdateBodyLocationPickList(_obj.Category.IEN);

            AddDataBindings();
            ConfigureCommentsControl();

            if (_mode.In(Constants.viewEditMode.Edit, Constants.viewEditMode.View, Constants.viewEditMode.ViewEdit))
                Text = "View/Edit Implantable Device";

            // DataSource is assigned before DisplayMember. The category change handlers skip the
            // rebuild while DisplayMember is still empty, which keeps the body list built just
            // above in place.
            cboDeviceType.DataSource = devcat;
            cboDeviceType.DisplayMember = "DisplayName";
            cboDeviceType.ValueMember = "IEN";
            cboDeviceType.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
            // The stored category is selected once the list has its value member.
            cboDeviceType.SelectedValue = (int)_obj.Category.IEN;

            var tbcolor = System.Drawing.SystemColors.ControlLight;

            stbFacility.TextBoxElement.TextBoxItem.BackColor = tbcolor;
            // Lookup items are built from a U-delimited "IEN^Name" string. For example, facility
            // IEN 17 named "Main Clinic" becomes "17^Main Clinic". The item is kept in Tag, and
            // save reads the IEN from there.
            var fac = GeneralLookupItem.GetItem(_obj.FacilityIEN.ToString() + U + _obj.FacilityName);
            stbFacility.Text = fac.Name;
            stbFacility.Tag = fac;

            stbImplanterOverall.TextBoxElement.TextBoxItem.BackColor = tbcolor;
            var implby = new GeneralLookupItem(_obj.ImplantedByIEN.ToString() + U + _obj.ImplantedByName);
            stbImplanterOverall.Text = implby.Name;
            stbImplanterOverall.Tag = implby;

            stbProcedure.TextBoxElement.TextBoxItem.BackColor = tbcolor;
            // The stored procedure is copied into a Procedure object kept in Tag. Save sends it
            // only when its code set is known.
            var proc = new Procedure();
            proc.Desc = _obj.Procedure.Desc;
            proc.Code = _obj.Procedure.Code;
            proc.CodeSet = _obj.Procedure.CodeSetEnum;
            stbProcedure.Text = proc.Desc;
            stbProcedure.Tag = proc;

            ConfigureDatePickers();
            // Hovering the "entry edited" label shows the stored entry's IEN.
            toolTip1.SetToolTip(lblEntryEdited, "Entry IEN: " + _obj.IEN);

            (pvDevices.ViewElement as RadPageViewStripElement).StripButtons &= ~Telerik.WinControls.UI.StripViewButtons.Close;

            UpdateControls();
        }

        /// <summary>
        /// All three date pickers get the same calendar setup: fast header navigation with a step
        /// of 12, a footer with a Today button, month zoom on every opening, and a free-form mask
        /// so typed dates are parsed.
        /// </summary>
        private void ConfigureDatePickers()
        {
            dtpExpirationDate.DateTimePickerElement.Calendar.FastNavigationStep = 12;
            dtpExpirationDate.DateTimePickerElement.Calendar.HeaderNavigationMode = Telerik.WinControls.UI.HeaderNavigationMode.AllowFastNavigation;
            dtpExpirationDate.DateTimePickerElement.Calendar.ShowFooter = true;
            dtpExpirationDate.DateTimePickerElement.Calendar.TodayButton.Click += CalendarTodayButton_Click;
            dtpExpirationDate.Opening += Calendar_Opening;
            dtpExpirationDate.DateTimePickerElement.TextBoxElement.MaskType = Telerik.WinControls.UI.MaskType.FreeFormDateTime;

            dtpManufDate.DateTimePickerElement.Calendar.FastNavigationStep = 12;
            dtpManufDate.DateTimePickerElement.Calendar.HeaderNavigationMode = Telerik.WinControls.UI.HeaderNavigationMode.AllowFastNavigation;
            dtpManufDate.DateTimePickerElement.Calendar.ShowFooter = true;
            dtpManufDate.DateTimePickerElement.Calendar.TodayButton.Click += CalendarTodayButton_Click;
            dtpManufDate.Opening += Calendar_Opening;
            dtpManufDate.DateTimePickerElement.TextBoxElement.MaskType = Telerik.WinControls.UI.MaskType.FreeFormDateTime;

            dtpInactiveDate.DateTimePickerElement.Calendar.FastNavigationStep = 12;
            dtpInactiveDate.DateTimePickerElement.Calendar.HeaderNavigationMode = Telerik.WinControls.UI.HeaderNavigationMode.AllowFastNavigation;
            dtpInactiveDate.DateTimePickerElement.Calendar.ShowFooter = true;
            dtpInactiveDate.DateTimePickerElement.Calendar.TodayButton.Click += CalendarTodayButton_Click;
            dtpInactiveDate.Opening += Calendar_Opening;
            dtpInactiveDate.DateTimePickerElement.TextBoxElement.MaskType = Telerik.WinControls.UI.MaskType.FreeFormDateTime;
        }

        /// <summary>
        /// Resets the calendar to month view each time a picker opens, whatever zoom level was used
        /// last time.
        /// </summary>
        private void Calendar_Opening(object sender, CancelEventArgs e)
        {
            (sender as RadDateTimePicker).DateTimePickerElement.Calendar.ZoomLevel = Telerik.WinControls.UI.ZoomLevel.Month;
        }

        /// <summary>
        /// The footer's Today button of the expiration, manufacture or inactive-date picker sets
        /// that picker to the host's current date.
        /// </summary>
        private void CalendarTodayButton_Click(object sender, EventArgs e)
        {
            foreach (var dtp in new[] { dtpExpirationDate, dtpManufDate, dtpInactiveDate })
            {
                if (dtp.DateTimePickerElement.Calendar.TodayButton == sender)
                    dtp.Value = VC.Common.VCInit.VCSession().HostDateTime.Date;
            }
        }

        private void DatePicker_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Reformats the loaded comment text, then turns on track changes so that inserted text
        /// appears underlined in black.
        /// </summary>
        private void ConfigureCommentsControl()
        {
            reComments.Document.LineSpacing = .5;

            // rb1 already holds the comment lines from AddDataBindings, so its Text carries them
            // as line-separated text.
            reComments.Text = rb1.Text;

            reComments.Document.Selection.SelectAll();
            reComments.ChangeFontFamily(new Telerik.WinControls.RichTextEditor.UI.FontFamily("Segoe UI"));
            reComments.ChangeFontSize(11.25);
            reComments.Document.Selection.Clear();

            reComments.IsTrackChangesEnabled = true;
            reComments.RichTextBoxElement.TrackChangesOptions.Insert.Decoration = RevisionDecoration.Underline;
            reComments.RichTextBoxElement.TrackChangesOptions.Insert.ColorOptions = new RevisionColor(System.Drawing.Color.Black);

            // Clearing the history means the comment editor's undo steps can never remove the
            // loaded text or the font changes made above.
            reComments.Document.History.Clear();

        }

        /// <summary>
        /// Hosts the imprecise-date editor in the popup and limits choices to the range from the
        /// patient's date of birth to the host's current date.
        /// </summary>
        private void ConfigureImplantDate()
        {
            peImplantDate.SetAssociatedControlRuntime(_idcImplant);
            _idcImplant.parent = peImplantDate;
            _idcImplant.calImpreciseDate.RangeMaxDate = VC.Common.VCInit.VCSession().HostDateTime.Date;
            _idcImplant.calImpreciseDate.RangeMinDate = VC.Common.VCInit.VCPatient().DOB;
            // An unset date (MinValue) shows as empty text, and Validate then rejects the save
            // with the missing implant date message.
            peImplantDate.Text = _implantDate == IMPDate.MinValue ? String.Empty : _implantDate.Display;
        }

        /// <summary>
        /// Turns each stored Device into an NLMDeviceSummary, so stored devices and devices found
        /// by lookup share one shape. It then adds one page per summary, with the page Tag pointing
        /// at that summary.
        /// </summary>
        private void AddDataBindings()
        {
            foreach (var device in new List<Device>(_obj.Devices))
            {
                var nds = new NLMDeviceSummary();
                nds.IEN = device.IEN;
                nds.Device_Name = device.Name;
                nds.Device_UDI = device.UDI;
                nds.Brand_Name = device.BrandName;
                nds.Company_Name = device.CompanyName;
                nds.Device_Description = device.Description;
                nds.Device_ID = device.ID;
                nds.Device_ID_IssuingAgency = device.ID_Issuing_Agency;
                nds.GMDN_PT_Name = device.GMDN_PT_Name;
                nds.HCT_P_ID = device.HCTP;
                nds.Lot_Batch_Number = device.Lot_Batch;
                nds.Manufactured_Date = device.ManufacturedDateValue;
                nds.Serial_Number = device.SerialNumber;
                nds.Expiration_Date = device.ExpirationDateValue;
                nds.Version_Model_Number = device.Version_Model;
                nds.MRI_Safety = device.MRI_Safety_Info;
                nds.Contains_Latex = device.LatexWarning;
                nds.SNOMED_CT_ID = device.SNOMED_CT_CODE;
                nds.SNOMED_CT_NAME = device.SNOMED_CT_DESC;
                nds.ImplantedBy = new NLMDeviceSummary.DeviceImplantedByClass { IEN = device.ImplantedByIEN, Name = device.ImplantedByName };

                nds.SearchValue = device.OriginalSearchValue;

                _devLst.Add(nds);
            }
            
            // bsImplant binds the entry object itself, and bsDeviceInfo binds the device list.
            // Position -1 means no current device when the list is empty.
            bsImplant.DataSource = _obj;
            bsDeviceInfo.DataSource = _devLst;
            bsDeviceInfo.Position = _devLst.Count() > 0 ? 0 : -1;

            rb1.Lines = _obj.Comments.ToArray();

            foreach (var nds in _devLst)
            {
                RadPageViewPage pg = new RadPageViewPage();
                pg.Tag = nds;
                pvDevices.Pages.Add(pg);
            }

            // Page titles come from each summary's brand and model, so they are set only after all
            // pages exist and their indexes are final.
            RenamePages();

            if (pvDevices.Pages.Count > 0)
            {
                pvDevices.SelectedPage = pvDevices.Pages[0];
            }
        }

        /// <summary>
        /// Loads the patient's problems through the "BEHOIMP PTPROB" RPC, parsing one problem per
        /// returned string, and selects the entry's associated problem.
        /// </summary>
        private void FetchPatientProblems()
        {
            ArrayList tmpLst = new ArrayList();
            VC.Common.VCInit.CallRPCList("BEHOIMP PTPROB", tmpLst, VC.Common.VCInit.VCPatient().Handle);
            _patientProblems.Clear();
            for (int i = 0; i < tmpLst.Count; i++)
                _patientProblems.Add(PatientProblem.GetPatientProblem(tmpLst[i].ToString()));

            cboProblem.DataSource = _patientProblems;
            cboProblem.DisplayMember = "DisplayName";
            cboProblem.ValueMember = "IEN";
            // A null associated problem or an IEN of 0 leaves the combo with no selection, so save
            // sends no AssociatedProblem.
            if (_obj.AssocProblem != null)
            {
                uint apIEN = _obj.AssocProblem.IEN;
                if (apIEN > 0)
                {
                    // If the saved problem is not among the returned problems, it is appended from
                    // its IEN and name so the selection can still be shown. For example, IEN 42
                    // named "Asthma" becomes "42^Asthma".
                    if (_patientProblems.FindIndex(delegate (PatientProblem problem)
                        {
                            return problem.IEN.Equals(apIEN);
                        }) < 0)
                        _patientProblems.Add(PatientProblem.GetPatientProblem(apIEN.ToString() + U + _obj.AssocProblem.Name));
                    // The combo is rebound to a sorted copy, and the index is searched in that
                    // copy, because the index of the unsorted _patientProblems would point to the
                    // wrong row.
                    List<PatientProblem> sortedLst = _patientProblems.OrderBy(o => o.DisplayName).ToList();
                    cboProblem.DataSource = sortedLst;
                    var newIndex = sortedLst.FindIndex(delegate (PatientProblem entry)
                        {
                            return entry.IEN.Equals(apIEN);
                        });
                    cboProblem.SelectedIndex = newIndex;
                }
                else
                {
                    cboProblem.SelectedIndex = -1;
                }
            }
            else
            {
                cboProblem.SelectedIndex = -1;
            }
            // With no problems at all, the combo is disabled and shows a placeholder instead.
            if (_patientProblems.Count < 1)
            {
                cboProblem.NullText = "No Problems Recorded";
                cboProblem.Enabled = false;
                cboProblem.DropDownStyle = RadDropDownStyle.DropDownList;
            }
        }

        /// <summary>
        /// Keeps the device toolbar and device pane in step with the current text and page count.
        /// It runs after every add or remove and whenever the product ID changes.
        /// </summary>
        private void UpdateControls()
        {
            // A lookup needs an identifier and a device to fill, so an empty product ID or no
            // device page disables the NLM search.
            btnNLMSearch.Enabled = tbProductID.Text.Length > 0 && pvDevices.Pages.Count > 0;

            btnDeviceRemove.Enabled = pvDevices.Pages.Count > 0;
            
            // if there are no pages (devices) left we show a label 
            var noDevices = pvDevices.Pages.Count < 1;

            pvDevices.Visible = !noDevices;

            lblNoDevices.Visible = noDevices;
            lblNoDevices.Dock = noDevices ? DockStyle.Fill : DockStyle.None;
        }

        #region Event Handling

        /// <summary>
        /// The inactive panel is shown only in historical mode. A not-yet-inactive entry gets its
        /// inactive date reset when the panel appears.
        /// </summary>
        private void CbHistorical_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            lblSnomedCTDesc.Visible = !cbHistorical.Checked;
            lblUMLSKey.Visible = String.IsNullOrEmpty(Constants.UMLSAPIKey);
            tbSnomedCTDesc.Visible = !cbHistorical.Checked;

            pnlInactive.Visible = cbHistorical.Checked;
            if (pnlInactive.Visible && !cbInactive.Checked)
                dtpInactiveDate.Value = DateTime.MinValue;
        }

        #region popupEditor1

        private void PopEditor_PopupOpened(object sender, EventArgs e)
        {
            tbNewComment.Focus();
        }

        private void TbNewComment_TextChanged(object sender, EventArgs e)
        {
            btnEditorSave.Enabled = tbNewComment.TextLength > 0;
        }

        /// <summary>
        /// Closes the comment popup in every case. If a comment was already inserted and the user
        /// declines to keep it, the three undo steps remove that insertion and its two
        /// paragraph-spacing changes, and the text box is cleared.
        /// </summary>
        private void BtnEditorDiscard_Click(object sender, EventArgs e)
        {
            try
            {
                popEditor.Text = "Add comment";
                if (reComments.Document.History.CanUndo
                        && tbNewComment.TextLength > 0
                        && !VC.Common.Utility.Confirm("Do you want to keep the previously saved comment?"))
                {
                    tbNewComment.Text = String.Empty;
                    for (int i = 0; i < 3; ++i)
                        this.reComments.Document.History.Undo();
                }
            }
            finally
            {
                popEditor.PopupEditorElement.ClosePopup();
            }
        }

        /// <summary>
        /// Replaces any earlier pending comment instead of stacking a second one. The three undo
        /// steps remove the previous insert and its two spacing edits, which are the three history
        /// entries this method itself records.
        /// </summary>
        private void BtnEditorSave_Click(object sender, EventArgs e)
        {
            popEditor.Text = "Comment entered";
            for (int i = 0; i < 3; ++i)
                this.reComments.Document.History.Undo();
            // The caret is moved to the top so the new comment appears first, above the older
            // comments.
            this.reComments.RichTextBoxElement.Document.CaretPosition.SetPosition(new Telerik.WinForms.Documents.Model.PointF(0, 0));
            // Only tbNewComment's text is sent on save. The rich editor only displays the new
            // comment beside the old ones.
            this.reComments.Insert(tbNewComment.Text + "\r\n");
            this.reComments.Document.Selection.SelectAll();
            this.reComments.ChangeParagraphLineSpacing(1, LineSpacingType.AtLeast);
            this.reComments.ChangeParagraphSpacingAfter(5);
            this.reComments.Document.Selection.Clear();
            popEditor.PopupEditorElement.ClosePopup();
        }

        /// <summary>
        /// Shows the placeholder again when the reason popup closes with nothing chosen.
        /// </summary>
        private void cboInactiveReason_PopupClosing(object sender, RadPopupClosingEventArgs args)
        {
            if (string.IsNullOrEmpty(cboInactiveReason.Text))
                cboInactiveReason.Text = cboInactiveReason.NullText;
        }

        #endregion popupEditor1

        #region popupEditor2_ImplantDate
        /// <summary>
        /// Only a precise stored date is preloaded into the calendar. An imprecise one leaves the
        /// calendar unselected, and its text stays in the popup box.
        /// </summary>
        private void peImplantDate_PopupOpening(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(_implantDate.Display) && !_implantDate.Imprecise)
            {
                _idcImplant.calImpreciseDate.SelectedDate = _implantDate.DateTime;
                _idcImplant.calImpreciseDate.FocusedDate = _implantDate.DateTime;
            }

            _idcImplant.tbValue.Focus();
        }

        /// <summary>
        /// Closing the popup without choosing leaves impValue at MinValue, so the previous date and
        /// text are kept.
        /// </summary>
        private void peImplantDate_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            if ((_idcImplant.impValue != null) && (_idcImplant.impValue != IMPDate.MinValue))
            {
                var imp = _idcImplant.impValue;
                if (imp != null)
                {
                    peImplantDate.Text = imp.Display;
                    _implantDate = imp;
                }
            }
        }
        #endregion popupEditor2_Date

        /// <summary>
        /// Stops the calendar from opening on a read-only picker. Historical mode turns the device
        /// date pickers read-only or editable.
        /// </summary>
        private void DatePicker_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = (sender as RadDateTimePicker).ReadOnly;
        }

        private void cbInactive_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            dtpInactiveDate.Enabled = cbInactive.Checked;
            cboInactiveReason.Enabled = cbInactive.Checked;
        }

        /// <summary>
        /// Runs validation, copies the form into a PatientImplantSave.ImplantEntry, serializes it
        /// to XML, formats it, splits it into lines and sends it with the entry IEN. Only a reply
        /// of "1" counts as success, and success closes the dialog with OK.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            XMLSerializer ser = new XMLSerializer();

            if (!ValidateSave())
                return;

            VC.Common.VCInit.StatusText("Updating implantable device information...");

            Models.PatientImplantSave.ImplantEntry editEntry = new Models.PatientImplantSave.ImplantEntry();
            editEntry.Devices = new List<ImplantedDevice>();
            editEntry.IEN = _obj.IEN;
            editEntry.PatientDFN = _obj.Patient.DFN;

            // Reaching this line requires a selected category, because Validate rejects a save
            // that has none.
            editEntry.Category = ((ImplantCategory)(cboDeviceType.SelectedItem.DataBoundItem)).IEN;
            editEntry.VisitIEN = _obj.Visit.IEN;
            editEntry.Description = tbImplantDesc.Text;
            if (tbNewComment.Text.Length > 0)
                editEntry.Comment = tbNewComment.Text;
            editEntry.ImplantDate = _implantDate.ToFMDate().ToString();

            if (stbFacility.Tag != null)
            {
                var facility = (GeneralLookupItem)stbFacility.Tag;
                // A facility chosen from the lookup is sent as IEN, ";AUTTLOC(", then "|" and the
                // name. For example, 17 and "Main Clinic" give "17;AUTTLOC(|Main Clinic". Without
                // a Tag, only "|" plus the typed text is sent.
                editEntry.ImplantFacility = facility.IEN + ";AUTTLOC(|" + facility.Name;
            }
            else
                editEntry.ImplantFacility = "|" + stbFacility.Text.ToString();

            if (stbImplanterOverall.Tag != null)
            {
                var implantedBy = (GeneralLookupItem)stbImplanterOverall.Tag;
                // Built like the facility value, with ";VA(200" after the IEN. Free text without a
                // Tag is sent as "|" plus the text.
                editEntry.ImplantedByValue = implantedBy.IEN + ";VA(200|" + implantedBy.Name;
            }
            else
                editEntry.ImplantedByValue = "|" + stbImplanterOverall.Text.ToString();

            if (cboProblem.SelectedIndex > -1)
                editEntry.AssociatedProblem = cboProblem.SelectedValue.ToString();

            if (stbProcedure.Tag != null)
            {
                var proc = (Procedure)stbProcedure.Tag;
                // A procedure whose code set is UNK is left out, so Procedure stays unset in the
                // saved entry.
                if (proc.CodeSet != CodeSets.UNK)
                {
                    editEntry.Procedure = proc.CodeSet.ToString() + "|" + proc.Code.ToString();
                }
            }

            // Sends the selected body site's full record string, or an empty string when none is
            // selected.
            editEntry.BodyLocation = cboBodyLocation.SelectedIndex > -1 ? ((DTSSNOMEDItem)bsBodyLocation.Current).RecordData : "";
            
            // Devices are sent in list order, which is the same as page order.
            foreach (var ds in _devLst)
            {
                ImplantedDevice dev = new ImplantedDevice();
                dev.IEN = ds.IEN;
                dev.Name = ds.Device_Name;
                dev.ID = ds.Device_ID;
                dev.ID_Issuing_Agency = ds.Device_ID_IssuingAgency;
                dev.UDI = ds.Device_UDI;
                dev.SNOMED_CT_CODE = ds.SNOMED_CT_ID;
                dev.SNOMED_CT_DESC = ds.SNOMED_CT_NAME;
                dev.BrandName = ds.Brand_Name;
                dev.CompanyName = ds.Company_Name;
                // When the date conversion gives "0.0", the date is sent empty. Otherwise only the
                // text before the first period is kept.
                var ExpirationDate = DateFunctions.DateToFMDateStr(ds.Expiration_Date);
                dev.ExpirationDate = ExpirationDate == "0.0" ? "" : ExpirationDate.Piece(".", 1);
                var ManufacturedDate = DateFunctions.DateToFMDateStr(ds.Manufactured_Date);
                dev.ManufacturedDate = ManufacturedDate == "0.0" ? "" : ManufacturedDate.Piece(".", 1);
                dev.HCTP = ds.HCT_P_ID;
                dev.LatexWarning = ds.Contains_Latex;
                if (ds.Device_Description != null)
                    dev.Description = ds.Device_Description;
                dev.Lot_Batch = ds.Lot_Batch_Number;
                dev.SerialNumber = ds.Serial_Number;
                dev.Version_Model = ds.Version_Model_Number;
                dev.MRI_Safety_Info = ds.MRI_Safety;
                dev.GMDN_PT_Name = ds.GMDN_PT_Name;
                dev.SearchValue = ds.SearchValue;
                dev.ImplantedBy = new DeviceImplantedBy { IEN = ds.ImplantedByIEN, Name = ds.ImplantedByName };

                editEntry.Devices.Add(dev);
            }

            // Splits the formatted XML into lines so it can be passed to CallRPCStr as an array.
            var strArry = Helpers.SplitStringToArray(Helpers.FormatXml(ser.Serialize(editEntry)));

            var res = VC.Common.VCInit.CallRPCStr("BEHOIMP UPDATE", _obj.IEN, strArry);

            if (res == "1")
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                VC.Common.Utility.ShowWarning("Unable to update information.");
            }

            // The status bar is cleared on both outcomes. After a failure the dialog stays open so
            // the user can retry.
            VC.Common.VCInit.StatusText("");
        }

        /// <summary>
        /// Collects every problem before reporting, so the user sees all reasons in one message
        /// instead of one at a time.
        /// </summary>
        private bool ValidateSave()
        {
            string MessageText = String.Empty;

            Validate(ref MessageText);

            if (MessageText != String.Empty)
            {
                VC.Common.Utility.ShowError("This implantable device cannot be saved for the following reason(s):" + Environment.NewLine + Environment.NewLine + MessageText, "Unable to Save Device");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each failed rule adds its message through AppendText. An empty AnErrMsg afterwards means
        /// the entry can be saved.
        /// </summary>
        private void Validate(ref string AnErrMsg)
        {
            if (cboDeviceType.SelectedIndex < 0)
                VC.Common.Utility.AppendText(ref AnErrMsg, "Device Category is missing.");

            if (string.IsNullOrEmpty(tbImplantDesc.Text))
                VC.Common.Utility.AppendText(ref AnErrMsg, "Product Description is missing.");

            if (string.IsNullOrEmpty(peImplantDate.Text))
                VC.Common.Utility.AppendText(ref AnErrMsg, "An Implant date must be specified.");

            // A device without a brand name is detected by its tab title, which RenamePages and
            // GetPageName set to "Unknown(n)" when the brand is empty.
            if (IsUnknownPages())
                VC.Common.Utility.AppendText(ref AnErrMsg, "There are device entries lacking a value in the Brand Name field denoted by 'Unknown' in the tab text.");
        }

        /// <summary>
        /// Returns true as soon as any page title starts with "Unknown".
        /// </summary>
        private bool IsUnknownPages()
        {
            var isUnknown = false;
            foreach (var page in pvDevices.Pages)
            {
                if (page.Text.StartsWith("Unknown"))
                {
                    isUnknown = true;
                    break;
                }
            }
            return isUnknown;
        }

        #region not used at the moment

        private void AdjustReadOnlyControls(Constants.tagEnum val)
        {
            foreach (var ctrl in this.Controls)
            {
                var x = (int)(ctrl as Control).Tag;
            }
        }

        #endregion

        #region Device Pane Event Handlers

        /// <summary>
        /// Adds an empty device, gives it a page titled "Unknown(n)" and makes it current. For
        /// example, with two existing devices the new page is "Unknown(3)" and the binding position
        /// is 2.
        /// </summary>
        private void btnDeviceAdd_Click(object sender, EventArgs e)
        {
            NLMDeviceSummary dev = new NLMDeviceSummary();
            var dimo = new NLMDeviceSummary.DeviceImplantedByClass();
            // The encounter provider becomes the default implanter only when an encounter was
            // prepared.
            if (visitPrepared)
            {
                dimo.IEN = Convert.ToUInt32(VC.Common.VCInit.VCEncounter().Provider);
                dimo.Name = VC.Common.VCInit.VCEncounter().ProviderName;
            }
            dev.ImplantedBy = dimo;
            _devLst.Add(dev);
            var lastNdx = _devLst.Count - 1;
            var pgtext = "Unknown(" + (lastNdx + 1).ToString() + ")";
            var pg = new RadPageViewPage(pgtext);
            pg.Tag = dev;
            pvDevices.Pages.Add(pg);
            pvDevices.SelectedPage = pg;
            // ResetBindings(true) is needed because the list itself grew, not just its values.
            bsDeviceInfo.ResetBindings(true);
            bsDeviceInfo.Position = lastNdx;
            // Focus goes to the product ID box, ready for a scan or typed identifier.
            tbProductID.Select();
            UpdateControls();
        }

        private void btnDeviceRemove_Click(object sender, EventArgs e)
        {
            // This looks weird but the selection changes when you remove a page so...
            if (pvDevices.SelectedPage != null)
            {
                // The index is read before removal because removing a page moves the selection.
                // The same index is then removed from _devLst, so list and pages stay aligned.
                var pageNdx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
                    
                pvDevices.Pages.RemoveAt(pageNdx);
                    
                _devLst.RemoveAt(pageNdx);
    
                // After removal, the binding position follows whichever page is now selected, or
                // -1 when no page is left.
                if (pvDevices.SelectedPage != null)
                {
                    pageNdx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
                    bsDeviceInfo.Position = pageNdx;
                }
                else
                    bsDeviceInfo.Position = -1;
            }
            else
                bsDeviceInfo.Position = -1;
            
            bsDeviceInfo.ResetBindings(false);
            
            UpdateControls();
        }

        /// <summary>
        /// Moves the bound device to match the selected tab. This works because page index and list
        /// index are the same.
        /// </summary>
        private void pvDevices_SelectedPageChanged(object sender, EventArgs e)
        {
            var pgNdx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
            bsDeviceInfo.Position = pgNdx;
        }

        /// <summary>
        /// Titles every page from its Tag summary. For example, brand "Brand" with model "M2" on
        /// the first page gives "Brand/M2(1)", and an empty brand gives "Unknown(1)".
        /// </summary>
        private void RenamePages()
        {
            foreach (RadPageViewPage pg in pvDevices.Pages)
            {
                var pgNdx = pvDevices.Pages.IndexOf(pg);
                var dsum = (NLMDeviceSummary)pg.Tag;
                pg.Text = string.IsNullOrEmpty(dsum.Brand_Name) ? "Unknown(" + (pgNdx + 1).ToString() + ")" : dsum.Brand_Name + "/" + dsum.Version_Model_Number + "(" + (pgNdx + 1).ToString() + ")";
            }
        }

        /// <summary>
        /// Builds the title from the bound text boxes rather than the Tag, so a selected page's
        /// title follows the user's typing before the values reach the summary.
        /// </summary>
        private string GetPageName(RadPageViewPage pg)
        {
            var pgNdx = pvDevices.Pages.IndexOf(pg);
            return !string.IsNullOrEmpty(tbProduct_BrandName.Text) ? tbProduct_BrandName.Text + "/" + tbVersion_Model.Text + "(" + (pgNdx + 1).ToString() + ")" : "Unknown(" + (pgNdx + 1).ToString() + ")";
        }

        private void RenameSelectedPage(RadPageViewPage pg)
        {
            pg.Text = GetPageName(pg);
        }

        /// <summary>
        /// Removing a page shifts the others, so all titles are renumbered.
        /// </summary>
        private void pvDevices_PageRemoved(object sender, RadPageViewEventArgs e)
        {
            RenamePages();
            UpdateControls();
            ControlValueChanged();
        }

        /// <summary>
        /// btnUDI and btnDI each put a fixed identifier into the product ID box. Its TextChanged
        /// handler then enables the search button.
        /// </summary>
        private void btnUDI_Click(object sender, EventArgs e)
        {
            tbProductID.Text = "%3D%2F08717648200274%3D%2C000025%3DA99971312345600%3D>014032%3D%7D013032%26%2C1000000000000XYZ123";
        }

        private void btnDI_Click(object sender, EventArgs e)
        {
            tbProductID.Text = "08717648200274";
        }

        #endregion

        #region stbProcedure

        /// <summary>
        /// ProcedureLookup fills proc through its ref parameter. The result is used only when it
        /// has a description, and otherwise the box is cleared.
        /// </summary>
        private void stbProcedure_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {
            Procedure proc = new Procedure();
            ProcedureLookup lkUp = new ProcedureLookup(stbProcedure.Text, ref proc);
            lkUp.Dispose();

            if (proc != null && !string.IsNullOrEmpty(proc.Desc))
            {
                stbProcedure.Text = proc.Desc;
                stbProcedure.Tag = proc;
            }
            else
                stbProcedure.Text = string.Empty;
        }

        #endregion

        #region Implanter

        /// <summary>
        /// Opens a person lookup using a caret-delimited spec with the typed text as piece 2.
        /// Unlike the overall implanter, only the IEN is kept in Tag, and a failed lookup clears
        /// both text and Tag.
        /// </summary>
        private void stbImplanter_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {
            if (stbImplanter.Text.Length > 0)
            {
                GeneralLookupItem glt = new GeneralLookupItem();
                GeneralLookup glp = new GeneralLookup("200^" + stbImplanter.Text.ToString() + "^^^^^I Y>.99^^.01;53.5",
                    ref glt, "New Person Lookup", "Search Value", false);
                glp.Dispose();
                if (glt != null && !string.IsNullOrEmpty(glt.Name))
                {
                    stbImplanter.Text = glt.Name;
                    stbImplanter.Tag = glt.IEN;
                }
                else
                {
                stbImplanter.Text = string.Empty;
                stbImplanter.Tag = null;
                }
            }
        }

        /// <summary>
        /// Typing in the box clears Tag so that no earlier lookup's IEN stays attached to new text.
        /// Text set by code while the box has no focus keeps its Tag.
        /// </summary>
        private void stbImplanter_TextChanged(object sender, EventArgs e)
        {
            if (stbImplanter.TextBoxElement.TextBoxItem.IsFocused)
                stbImplanter.Tag = null;
            ControlValueChanged();
        }

        #endregion

        #region stbFacility
        /// <summary>
        /// Same lookup pattern with a facility spec. A lookup that returns nothing leaves the
        /// previous facility and Tag unchanged.
        /// </summary>
        private void stbFacility_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {
            GeneralLookupItem glt = new GeneralLookupItem();
            GeneralLookup glp = new GeneralLookup("9999999.06^" + stbFacility.Text.ToString() + "^^^^^^^.01;.0799",
                ref glt, "Facility Lookup", "Facility Name", true);
            glp.Dispose();
            if (glt != null && !string.IsNullOrEmpty(glt.Name))
            {
                stbFacility.Text = glt.Name;
                stbFacility.Tag = glt;
            }
        }
        #endregion

        #region ImplanterOverall

        private void stbImplanterOverall_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        /// <summary>
        /// Stores the whole lookup item in Tag, because save reads both IEN and Name from it.
        /// </summary>
        private void stbImplanterOverall_Search(object sender, SearchTextBox.SearchBoxEventArgs e)
        {
            GeneralLookupItem glt = new GeneralLookupItem();
            GeneralLookup glp = new GeneralLookup("200^" + stbImplanterOverall.Text.ToString() + "^^^^^I Y>.99^^.01;53.5",
                ref glt, "New Person Lookup", "Search Value", false);
            glp.Dispose();
            if (glt != null && !string.IsNullOrEmpty(glt.Name))
            {
                stbImplanterOverall.Text = glt.Name;
                stbImplanterOverall.Tag = glt;
            }
        }
        #endregion

        private void cbEditForm_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            _mode = Constants.viewEditMode.Edit;
        }

        /// <summary>
        /// Looks up the product ID at the NLM service, fills the selected page's summary from the
        /// JSON reply and a SNOMED lookup on the primary device ID, then refreshes the bindings and
        /// tab titles.
        /// </summary>
        private void btnNLMSearch_Click(object sender, EventArgs e)
        {
            VC.Common.VCInit.StatusText("Contacting National Library of Medicine...");
            int curPageNdx;
            var result = NLMSupport.RetrieveDeviceInfoFromNLM(tbProductID.Text.ToString(), true);
            var dev_elements = new NLMDeviceJSON.Rootobject();
            _NLMSnomed = new NLMSNOMEDJSON.Rootobject();

            // The summary to fill is found through the selected page's index, which equals its
            // index in _devLst.
            curPageNdx = pvDevices.Pages.IndexOf(pvDevices.SelectedPage);
            _dsum = _devLst[curPageNdx];
            _dsum.SearchValue = tbProductID.Text.ToString();

            // An empty reply, or one that starts with "Error:", is reported to the user with the
            // reply text instead of being parsed.
            if (result != string.Empty & !result.StartsWith("Error:"))
            {
                try
                {
                    JsonConvert.PopulateObject(result, dev_elements);

                    // Returns the primary identifier and its issuing agency as a U-delimited pair.
                    // Piece 1 is also used as the key for the SNOMED lookup.
                    var devicedata = NLMSupport.GetPrimaryDevID_Agency(dev_elements.gudid.device.identifiers);
                    var snomed = NLMSupport.RetrieveSNOMEDInfoFromNLMForDevice(devicedata.Piece(U, 1));

                    _dsum.Brand_Name = dev_elements.gudid.device.brandName;
                    _dsum.Company_Name = dev_elements.gudid.device.companyName;
                    // Without product codes, the device name and class become "Unknown".
                    _dsum.Device_Name = dev_elements.productCodes != null ? dev_elements.productCodes[0].deviceName : "Unknown";
                    _dsum.Device_Class = dev_elements.productCodes != null ? dev_elements.productCodes[0].deviceClass : "Unknown";
                    _dsum.Device_Description = dev_elements.gudid.device.deviceDescription;
                    _dsum.Catalog_Number = dev_elements.gudid.device.catalogNumber;
                    _dsum.Device_Count = dev_elements.gudid.device.deviceCount.ToString();
                    _dsum.Device_ID = devicedata.Piece(U, 1);
                    _dsum.Device_ID_IssuingAgency = devicedata.Piece(U, 2);

                    _dsum.GMDN_PT_Definition = dev_elements.gudid.device.gmdnTerms.gmdn[0].gmdnPTDefinition;
                    _dsum.GMDN_PT_Name = dev_elements.gudid.device.gmdnTerms.gmdn[0].gmdnPTName;
                    _dsum.HCT_P_ID = dev_elements.gudid.device.deviceHCTP;
                    // When the reply has no udi part, lot, serial number and UDI are left empty,
                    // and both dates become MinValue. Save later sends those dates empty.
                    _dsum.Lot_Batch_Number = dev_elements.udi != null ? dev_elements.udi.lotNumber : string.Empty;
                    _dsum.Manufactured_Date = dev_elements.udi != null ? Helpers.ParseDateTimeString(dev_elements.udi.manufacturingDate) : DateTime.MinValue;
                    _dsum.Serial_Number = dev_elements.udi != null ? dev_elements.udi.serialNumber : string.Empty;
                    _dsum.Expiration_Date = dev_elements.udi != null ? Helpers.ParseDateTimeString(dev_elements.udi.expirationDate) : DateTime.MinValue;
                    _dsum.Device_UDI = dev_elements.udi != null ? dev_elements.udi.udi.ToString() : string.Empty;
                    _dsum.Version_Model_Number = dev_elements.gudid.device.versionModelNumber;
                    _dsum.MRI_Safety = dev_elements.gudid.device.MRISafetyStatus;
                    _dsum.Contains_Latex = dev_elements.gudid.device.labeledContainsNRL;

                    // Only the first SNOMED concept is used. With no concepts, both SNOMED fields
                    // are cleared so values from an earlier lookup do not remain.
                    if (snomed != null && snomed.concepts != null && snomed.concepts.Any())
                    {
                        _dsum.SNOMED_CT_ID = snomed.concepts[0].snomedIdentifier;
                        _dsum.SNOMED_CT_NAME = snomed.concepts[0].snomedCTName;
                    }
                    else
                    {
                        _dsum.SNOMED_CT_ID = string.Empty;
                        _dsum.SNOMED_CT_NAME = string.Empty;
                    }

                    // refresh the UI and update the deviceTab name
                    bsDeviceInfo.ResetBindings(false);
                    // Updating the title clears "Unknown" once a brand name is found, which lets
                    // Validate accept the device.
                    RenamePages();
                }
                catch (JsonReaderException ex)
                {
                    VC.Common.Utility.ShowError("Search string could not be processed." + Environment.NewLine + "Error: " + ex.Message);
                }
            }
            else
            {
                VC.Common.Utility.ShowInfo("Specified Product was not found." + Environment.NewLine +
                     "Re-Scan identifier, Enter Manually or Cancel" + Environment.NewLine + Environment.NewLine + result);
            }

            VC.Common.VCInit.StatusText("");
        }

        private void tbProductID_TextChanged(object sender, EventArgs e)
        {
            UpdateControls();
            ControlValueChanged();
        }

        /// <summary>
        /// Rebuilds the body-location list for a category. dropListBuildFlag stays set until the
        /// end, so selection events raised during the rebuild do not start an "Other" search.
        /// </summary>
        private void UpdateBodyLocationPickList(int catIEN)
        {
            dropListBuildFlag = true;
            tmpLst.Clear();
            VC.Common.VCInit.CallRPCList("BEHOIMP GETBLOCS", tmpLst, catIEN);
            _DTSPickList.Clear();
            bsBodyLocation.ResetBindings(true);
            foreach (string dmi in tmpLst)
            {
                DTSSNOMEDItem dsi = new DTSSNOMEDItem(dmi);
                _DTSPickList.Add(dsi);
            }
            // A fixed "Other" entry is always added. Its piece 4 is the EasyText "Other", which
            // triggers the SNOMED search when chosen.
            _DTSPickList.Add(DTSSNOMEDItem.GetDTSSNOMEDItem("^^Other^Other"));
            var bsRec = _obj.BodySite.RecordData;
            // If the saved body site's EasyText (piece 4) is missing from this category's list,
            // the saved record is appended so the current value can still be selected.
            if (!string.IsNullOrEmpty(bsRec.Piece(U, 4)))
            {
                var existingIndex = _DTSPickList.FindIndex(delegate (DTSSNOMEDItem item)
                {
                    return item.EasyText.Equals(bsRec.Piece(U, 4));
                });
                if (existingIndex < 0)
                    _DTSPickList.Add(DTSSNOMEDItem.GetDTSSNOMEDItem(bsRec));
            }
            bsBodyLocation.DataSource = _DTSPickList;
            cboBodyLocation.DataSource = bsBodyLocation;
            cboBodyLocation.DisplayMember = "EasyText";
            cboBodyLocation.ValueMember = "SCTCode";
            // The binding is switched to a sorted copy, and the index of the saved site is looked
            // up in that copy. A site not found gives -1 and no selection.
            List<DTSSNOMEDItem> sortedLst = ((List<DTSSNOMEDItem>)bsBodyLocation.DataSource).OrderBy(o => o.EasyText).ToList();
            bsBodyLocation.DataSource = sortedLst;
            var newIndex = sortedLst.FindIndex(delegate (DTSSNOMEDItem entry)
            {
                return entry.EasyText.Equals(_obj.BodySite.EasyText);
            });
            // Remembered so an "Other" search that ends with no term can restore this selection.
            BodyLocIndex = newIndex;
            bsBodyLocation.ResetBindings(true);
            cboBodyLocation.SelectedIndex = newIndex;
            cboBodyLocation.Enabled = true;
            dropListBuildFlag = false;
        }

        /// <summary>
        /// A category change reloads the body sites for the new category. The saved body site is
        /// then reselected by EasyText if it matches.
        /// </summary>
        private void cboDeviceType_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty(cboDeviceType.DisplayMember) && cboDeviceType.SelectedIndex > -1)
                UpdateBodyLocationPickList(((ImplantCategory)cboDeviceType.SelectedItem.DataBoundItem).IEN);
        }

        private void radBarcode1_Click(object sender, EventArgs e)
        {
            tbProductID.Select();
        }

        /// <summary>
        /// Save is enabled only after a change, so unsaved edits require confirmation. Setting
        /// DialogResult to None keeps the form open when the user declines.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (btnSave.Enabled && !VC.Common.Utility.Confirm("Are you sure you want to leave without saving"))
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Shows or hides the two fixed-identifier buttons together.
        /// </summary>
        private void lblViewUDI_DI_Buttons_Click(object sender, EventArgs e)
        {
            btnUDI.Visible = !btnUDI.Visible;
            btnDI.Visible = !btnDI.Visible;
        }

        /// <summary>
        /// Choosing "Other" opens a SNOMED search. A result that starts with "^^^" counts as no
        /// term and restores the previous selection. Any other result is selected if already
        /// listed, or added and selected if not.
        /// </summary>
        private void cboBodyLocation_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!dropListBuildFlag && ((DTSSNOMEDItem)cboBodyLocation.SelectedItem).EasyText.Equals("Other"))
            {
                String snoVal = String.Empty;
                SNOMEDSearch ss = new SNOMEDSearch();
                snoVal = ss.Execute("");
                if (!snoVal.StartsWith("^^^"))
                {
                    // Copies piece 3 into piece 4 so the picked term becomes the item's EasyText.
                    // Later matches and the display rely on that text.
                    VC.Common.MFunctions.SetPiece(ref snoVal, U, snoVal.Piece(U, 3), 4, 4);   // Save EasyText
                    var itm = DTSSNOMEDItem.GetDTSSNOMEDItem(snoVal);

                    List<DTSSNOMEDItem> sortedLst = (List<DTSSNOMEDItem>)bsBodyLocation.List;
                    var foundndx = sortedLst.FindIndex(delegate (DTSSNOMEDItem entry)
                    {
                        return entry.EasyText.Equals(itm.EasyText);
                    });
                    if (foundndx > -1)
                    {
                        cboBodyLocation.SelectedIndex = foundndx;
                    }
                    else
                    {
                        // The new term is added, then the list is sorted again, and the new item's
                        // index is found in the sorted copy before it is selected.
                        bsBodyLocation.Add(itm);
                        sortedLst = ((List<DTSSNOMEDItem>)bsBodyLocation.DataSource).OrderBy(o => o.EasyText).ToList();
                        bsBodyLocation.DataSource = sortedLst;
                        var newIndex = sortedLst.FindIndex(delegate (DTSSNOMEDItem entry)
                        {
                            return entry.EasyText.Equals(itm.EasyText);
                        });
                        bsBodyLocation.ResetBindings(true);
                        cboBodyLocation.SelectedIndex = newIndex;

                    }
                }
                else
                {
                    // With only one item in the list, there is no earlier choice worth restoring,
                    // so the selection is cleared instead.
                    if (cboBodyLocation.Items.Count > 1)
                        cboBodyLocation.SelectedIndex = BodyLocIndex;
                    else
                        cboBodyLocation.SelectedIndex = -1;
                }
            }
            // Stores whatever selection now stands, so the next cancelled search returns to it.
            BodyLocIndex = cboBodyLocation.SelectedIndex;
            ControlValueChanged();
        }

        /// <summary>
        /// popComment records whether the popup is open, so one button both opens and closes it.
        /// </summary>
        private void btnPopEditor_Click(object sender, EventArgs e)
        {
            if (popComment)
            {
                this.popEditor.PopupEditorElement.ClosePopup();
                popComment = false;
            }
            else
            {
                this.popEditor.PopupEditorElement.ShowPopup();
                popComment = true;
            }
        }

        /// <summary>
        /// Leaving the button closes the popup. The flag is reset so the next click opens it again.
        /// </summary>
        private void btnPopEditor_Leave(object sender, EventArgs e)
        {
            this.popEditor.PopupEditorElement.ClosePopup();
            popComment = false;
        }

        /// <summary>
        /// Keeps the flag correct when the popup closes in some other way, for example from the
        /// editor's own buttons.
        /// </summary>
        private void popEditor_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            popComment = false;
        }

        private void cboDeviceType_SelectedIndexChanged_1(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty(cboDeviceType.DisplayMember) && cboDeviceType.SelectedIndex > -1)
                UpdateBodyLocationPickList(((ImplantCategory)cboDeviceType.SelectedItem.DataBoundItem).IEN);
        }

        #endregion

        /// <summary>
        /// Save stays enabled once any tracked field changes. Nothing in this form turns it off
        /// again except the Shown handler.
        /// </summary>
        private void ControlValueChanged()
        {
            if (!btnSave.Enabled)
                btnSave.Enabled = true;
        }

        private void reComments_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        /// <summary>
        /// Historical mode unlocks the device detail fields for manual entry and hides the barcode.
        /// Normal mode makes them read-only with a light background, so their values come only from
        /// the NLM lookup.
        /// </summary>
        private void tcbHistorical_ToggleStateChanged(object sender, EventArgs e)
        {
            lblSnomedCTDesc.Visible = !tcbHistorical.isChecked;
            lblUMLSKey.Visible = String.IsNullOrEmpty(Constants.UMLSAPIKey);
            tbSnomedCTDesc.Visible = !tcbHistorical.isChecked;

            pnlInactive.Visible = tcbHistorical.isChecked;
            if (pnlInactive.Visible && !cbInactive.Checked)
                dtpInactiveDate.Value = DateTime.MinValue;

            radBarcode1.Visible = !tcbHistorical.isChecked;

            tbManufacturer.ReadOnly = !tcbHistorical.isChecked;
            tbManufacturer.BackColor = tbManufacturer.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            tbProduct_BrandName.ReadOnly = !tcbHistorical.isChecked;
            tbProduct_BrandName.BackColor = tbProduct_BrandName.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            tbGMDNName.ReadOnly = !tcbHistorical.isChecked;
            tbGMDNName.BackColor = tbGMDNName.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            tbDeviceDesc.ReadOnly = !tcbHistorical.isChecked;
            tbDeviceDesc.BackColor = tbDeviceDesc.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            tbVersion_Model.ReadOnly = !tcbHistorical.isChecked;
            tbVersion_Model.BackColor = tbVersion_Model.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            tbLot_Batch.ReadOnly = !tcbHistorical.isChecked;
            tbLot_Batch.BackColor = tbLot_Batch.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            tbSerialNum.ReadOnly = !tcbHistorical.isChecked;
            tbSerialNum.BackColor = tbSerialNum.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            dtpManufDate.ReadOnly = !tcbHistorical.isChecked;
            dtpManufDate.BackColor = dtpManufDate.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            dtpExpirationDate.ReadOnly = !tcbHistorical.isChecked;
            dtpExpirationDate.BackColor = dtpManufDate.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            cbHCTP.ReadOnly = !tcbHistorical.isChecked;

            tbMRISafety.ReadOnly = !tcbHistorical.isChecked;
            tbMRISafety.BackColor = tbMRISafety.ReadOnly ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;

            cbLatex.ReadOnly = !tcbHistorical.isChecked;
        }

        private void tbImplantDesc_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        private void stbFacility_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        private void peImplantDate_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        private void cboProblem_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            ControlValueChanged();
        }

        private void stbProcedure_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        private void pvDevices_PageAdded(object sender, RadPageViewEventArgs e)
        {
            ControlValueChanged();
        }

        private void tbSnomedCTDesc_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        /// <summary>
        /// Shared by the device detail fields. Besides enabling Save, it retitles the selected tab
        /// from the current brand and model boxes. While the bindings are first filled no page
        /// exists yet, so there is no tab to retitle.
        /// </summary>
        private void genericField_TextChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
            if (pvDevices.SelectedPage != null)
                RenameSelectedPage(pvDevices.SelectedPage);
        }

        /// <summary>
        /// Setup assigns many control values whose change events enable Save, so Save is switched
        /// off once the dialog is first shown.
        /// </summary>
        private void PatientImplantViewEdit_Shown(object sender, EventArgs e)
        {
            VC.Common.VCInit.StatusText("IDL View/Edit dialog loaded...");
            btnSave.Enabled = false;
            VC.Common.VCInit.StatusText("");
        }

        private void dtpExpirationDate_ValueChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        private void dtpManufDate_ValueChanged(object sender, EventArgs e)
        {
            ControlValueChanged();
        }

        private void bsDeviceInfo_CurrentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
