/*
 * Loads a patient's implants through a remote procedure call that returns XML, deserializes it
 * into ImplantEntries, and binds its entries to a Telerik grid. The grid computes two display
 * columns through expressions and, unless Show All is checked, hides every row whose status is not
 * active through custom filtering. setPatient must be called with a positive handle before the add
 * button and grid are enabled. Every add, edit or status change that succeeds reloads the whole
 * list. The deserialized object is kept so the report menus can serialize it back to XML for an
 * XSL-based report.
 */
using MSC.VC.Common;
using RenbeLia.Models;
using static RenbeLia.Models.PatientImplants_XML;
using Telerik.WinControls.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using Telerik.WinControls.Data;
using RenbeLia.Views;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using ToolTip = System.Windows.Forms.ToolTip;

namespace RenbeLia
{
    public partial class PatientImplants : Form
    {
        /// <summary>
        /// Handle of the displayed patient; zero or less means none, which keeps add and the grid
        /// disabled and makes the empty grid read "No patient selected...".
        /// </summary>
        private int _patientHandle;
        private bool inEditMode;
        private ImplantEntries.ExtractInfoData _extractInfo;
        /// <summary>
        /// Raw XML joined from the RPC result lines, replaced on every fetch.
        /// </summary>
        private string _IDLDataXML;
        /// <summary>
        /// The grid binds to this object's entries, so each row's DataBoundItem is an entry of this
        /// object and flags set on it show up when it is serialized for reports.
        /// </summary>
        Models.PatientImplants_XML.ImplantEntries _IDLDataObj;
        /// <summary>
        /// Static, so every instance of the form shares it; filled by FetchImplantCategories and
        /// handed to the add and view/edit dialogs.
        /// </summary>
        public static List<ImplantCategory> implantCategories = new List<ImplantCategory>();


        public PatientImplants()
        {


            InitializeComponent();
            // Installs the expression context the grid's computed columns use, so
            // FormatCellContent in FetchImplantsForPatient resolves through
            // CustomExpressionContext; it is set here, before any data is bound.
            Telerik.Data.Expressions.ExpressionContext.Context = new CustomExpressionContext();

            tbImplDev.ToolTipText = AppVersion();
            tbImplDev.Text = "Active Implants";

            // _patientHandle is still zero at this point, so add and the grid start disabled, and
            // reports start disabled because the grid is empty.
            btnAdd.Enabled = _patientHandle > 0;
            grdPatientImplantList.Enabled = btnAdd.Enabled;
            mnuReports.Enabled = grdPatientImplantList.RowCount > 0;

            // Get the API Key
            Constants.UMLSAPIKey = VCInit.CallRPCStr("CIAVMRPC GETPAR", "BEHOIMP UMLS API KEY");

            ConfigureCustomColumnSort();
            FetchImplantCategories();
        }

        private void ConfigureCustomColumnSort()
        {
        }

        /// <summary>
        /// Sets patient whose imnplant list will be displayed on this window.
        /// If a patient is chosen (i.e. >0), controls for use are enabled. 
        /// </summary>
        /// <param name="patientHandle">The patient VE handle.</param>
        public void setPatient(int patientHandle)
        {
            // InitForm(false) also unchecks Show All, so a newly chosen patient always opens on
            // active implants only.
            _patientHandle = patientHandle;
            InitForm(false);
            btnAdd.Enabled = _patientHandle > 0;
            grdPatientImplantList.Enabled = btnAdd.Enabled;
            if (_patientHandle > 0)
            {
                PopulateImplantGrid();
            }
            // Counted after the fetch, so reports are enabled only when the patient has rows; with
            // no patient the grid was just emptied, so they are disabled.
            mnuReports.Enabled = grdPatientImplantList.RowCount > 0;
        }

        public bool isEditing()
        {
            return inEditMode;
        }


        /// <summary>
        /// Initiaslize GUI
        /// </summary>
        /// <param name="gridOnly">True clears things for N+1 insert : False clears things for new patient index</param>
        public void InitForm(bool gridOnly = true)
        {
            if (!gridOnly)
            {
                btnShowAll.Checked = false;
            }

            // Unbinding empties the grid, so UpdateGridText sees zero rows and shows a
            // placeholder.
            grdPatientImplantList.DataSource = null;
            grdPatientImplantList.Refresh();
            UpdateGridText();
        }

        private void FetchImplantsForPatient(int Patient)
        {
            ArrayList results = new ArrayList();
            // The RPC returns the XML spread over several list entries; they are concatenated
            // below with no separator.
            VCInit.CallRPCList("BEHOIMP PTDEVLST", results, VCInit.VCPatient().Handle);

            StringBuilder sb = new StringBuilder();
            foreach (string s in results)
            {
                sb.Append(s);
            }


            _IDLDataXML = sb.ToString();
            // Deseriaize to XML Objects.
            XMLSerializer xs = new XMLSerializer();
            _IDLDataObj = xs.Deserialize<ImplantEntries>(_IDLDataXML);
            _extractInfo = _IDLDataObj.ExtractInfo; // Used for Reports and may be accessed for Summary and Detailed Reports

            // Put the deserialized data on the Grid.
            grdPatientImplantList.DataSource = _IDLDataObj.ImplantEntry;
            // With no current row, GridPopupMenu_Opening cancels the context menu until the user
            // selects a row.
            grdPatientImplantList.CurrentRow = null; // Don't trust the selection to always be current
            grdPatientImplantList.EnableFiltering = true;
            this.grdPatientImplantList.MasterTemplate.EnableFiltering = true;
            // Custom filtering sends every row through GrdPatientDeviceList_CustomFiltering, which
            // is how the active-only view is applied.
            this.grdPatientImplantList.EnableCustomFiltering = true;



            // Each expression combines two hidden columns by name: CategoryName with BodySite
            // here, and Description with GMDN_Name below, so those column names must stay as the
            // designer defines them.
            grdPatientImplantList.Columns["DeviceType_BodySite"].Expression = "FormatCellContent(CategoryName,BodySite)";

            grdPatientImplantList.Columns["Desc_GMDNName"].Expression = "FormatCellContent(Description,GMDN_Name)";

            // A fixed height leaves room for the multiline, wrapped text of Desc_GMDNName.
            grdPatientImplantList.TableElement.RowHeight = 50;

        }

        private void FetchImplantCategories()
        {
            ArrayList results = new ArrayList();
            VCInit.CallRPCList("BEHOIMP GETCATGY", results);
            // Each result line becomes one category through GetDeviceCategory and is appended to
            // the shared static list, emptied first so a second form does not list them twice.
            implantCategories.Clear();
            for (int i = 0; i < results.Count; i++)
            {
                implantCategories.Add(ImplantCategory.GetDeviceCategory(results[i].ToString()));
            }
        }

        

        private static string AppVersion()
        {
            System.Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // The version is taken from the running assembly and shown as the header tooltip.
            return "RenbeLia Version: " + v;
        }

        /// <summary>
        /// Displays Patients' Implantable Devices List
        /// </summary>
        /// <param name="Init">ONLY TRUE FOR NEW PATIENT INDEX</param>
        public void PopulateImplantGrid(bool Init = false)
        {
            // Init true clears the grid first but keeps Show All as it is, because InitForm runs
            // with its default gridOnly of true.
            if (Init) // This is for a given Patient - ONLY CLEAR FOR NEW PATIENT INDEX
            {
                InitForm();
            }

            FetchImplantsForPatient(_patientHandle);


        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The dialog receives the shared categories; the list is reloaded only when it closes
            // with OK.
            using (PatientImplantAdd addEntry = new PatientImplantAdd(Constants.viewEditMode.Add, implantCategories))
            {
                addEntry.ShowDialog();

                if (addEntry.DialogResult == DialogResult.OK)
                {
                    this.PopulateImplantGrid(true);
                    mnuReports.Enabled = grdPatientImplantList.RowCount > 0;
                }
            }
        }

        private void GrdPatientDeviceList_SelectionChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            // Show All is disabled in the designer and becomes usable only after the first grid
            // selection change.
            btnShowAll.Enabled = true;
        }

        private void MnuView_Edit_Device_Click(object sender, EventArgs e)
        {
            // The current row's bound ImplantEntry is passed to the dialog; OK reloads the list so
            // the edits appear.
            using (var viewEditDevice = new PatientImplantViewEdit(Constants.viewEditMode.ViewEdit, (ImplantEntry)grdPatientImplantList.CurrentRow.DataBoundItem, implantCategories))
            {
                viewEditDevice.ShowDialog();

                if (viewEditDevice.DialogResult == DialogResult.OK)
                {
                    PopulateImplantGrid(true);
                }
            }
        }


        private void GridPopupMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling when no row is current stops view/edit, set inactive and details from
            // acting on a null CurrentRow.
            if (grdPatientImplantList.CurrentRow == null)
            {
                e.Cancel = true;
            }
        }

        private void BtnShowAll_CheckedChanged(object sender, EventArgs e)
        {
            if (btnShowAll.Checked)
            {
                // The button is bold while only active implants show and regular when all show;
                // the header text names the current view.
                btnShowAll.Font = new Font(btnShowAll.Font, FontStyle.Regular);

                tbImplDev.Text = "All Implants";
            }
            else // Not checked
            {
                btnShowAll.Font = new Font(btnShowAll.Font, FontStyle.Bold);
                btnShowAll.Image = null;
                tbImplDev.Text = "Active Implants";
            }

            // Refreshing reruns the custom filter over the rows already loaded, so the new Show
            // All state applies without another fetch.
            this.grdPatientImplantList.MasterTemplate.Refresh();
        }

        private void GrdPatientDeviceList_CustomFiltering(object sender, GridViewCustomFilteringEventArgs e)
        {

            if (btnShowAll.Checked)
            {
                e.Visible = true;  // Set all visible just to be safe
            }
            else
            {
                // Only a Status of exactly "Active" passes; the comparison is case-sensitive, and
                // a null status hides the row.
                e.Visible = (string)e.Row.Cells["Status"].Value == "Active";
            }
        }

        private void MnuAddDevice_Click(object sender, EventArgs e)
        {

        }

        private void GrdPatientDeviceList_RowsChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            // Any change to the rows re-evaluates the empty-grid placeholder.
            this.UpdateGridText();
        }

        private void UpdateGridText()
        {
            if (grdPatientImplantList.RowCount > 0)
            {
                grdPatientImplantList.TableElement.Text = "";
            }
            else
            {
                // For example, a chosen patient with no rows shows "No data found...", while a
                // handle of 0 shows "No patient selected...".
                grdPatientImplantList.TableElement.Text = _patientHandle > 0 ? "No data found..." : "No patient selected...";
            }
        }

        private void mnuInactive_Removed_Click(object sender, EventArgs e)
        {
            ImplantEntry selectedDevice = (ImplantEntry)grdPatientImplantList.CurrentRow.DataBoundItem;

            // The status update sends the entry's IEN, "I" and a reason code: "R" here, "X" for
            // expired, "E" for entered in error. Only a reply of exactly "1" reloads the list; any
            // other reply leaves the grid unchanged and shows nothing.
            string reply = VCInit.CallRPCStr("BEHOIMP UPTSTS", selectedDevice.IEN, "I", "R");

            if (reply == "1")
            {
                PopulateImplantGrid(true);
            }

        }

        private void mnuInactive_Expired_Click(object sender, EventArgs e)
        {
            ImplantEntry selectedDevice = (ImplantEntry)grdPatientImplantList.CurrentRow.DataBoundItem;

            // Same call with reason code "X".
            string reply = VCInit.CallRPCStr("BEHOIMP UPTSTS", selectedDevice.IEN, "I", "X");

            if (reply == "1")
            {
                PopulateImplantGrid(true);
            }
        }

        private void mnuInactive_EIE_Click(object sender, EventArgs e)
        {
            ImplantEntry selectedDevice = (ImplantEntry)grdPatientImplantList.CurrentRow.DataBoundItem;

            // Same call with reason code "E".
            string reply = VCInit.CallRPCStr("BEHOIMP UPTSTS", selectedDevice.IEN, "I", "E");

            if (reply == "1")
            {
                PopulateImplantGrid(true);
            }
        }

        private void grdPatientDeviceList_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            if (this.grdPatientImplantList.CurrentRow == null)
            {
                return;
            }
            // Double clicks on non-data rows, such as the header row, are ignored.
            if (this.grdPatientImplantList.CurrentRow.RowElementType != typeof(GridDataRowElement))
            {
                return;
            }

            using (var viewEditDevice = new PatientImplantViewEdit(Constants.viewEditMode.ViewEdit, (ImplantEntry)grdPatientImplantList.CurrentRow.DataBoundItem, implantCategories))
            {
                viewEditDevice.ShowDialog();

                if (viewEditDevice.DialogResult == DialogResult.OK)
                {
                    PopulateImplantGrid(true);
                }
            }
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            // Create a new XML document
            ImplantEntry selectedDevice = (ImplantEntry)grdPatientImplantList.CurrentRow.DataBoundItem;


            // The entry is flagged only while the whole list is serialized, so the XML marks which
            // item the detailed report is for. The flag is cleared afterwards so later full
            // reports do not carry it.
            selectedDevice.Selected = true;
            XMLSerializer xs = new XMLSerializer();
            string xmlString = xs.Serialize<Models.PatientImplants_XML.ImplantEntries>(this._IDLDataObj);

            // Apply the XSL template
            IDLHTMLReport IDLHTMLReport = new IDLHTMLReport(xmlString, Constants.Files.XSLIDLREPORT, Constants.ReportType.Detailed, true);
            IDLHTMLReport.Dispose();


            selectedDevice.Selected = false;

        }

        private void mnuBtnReports_Click(object sender, EventArgs e)
        {
            // Create a new XML document
            ToolStripMenuItem mnuClicked = sender as ToolStripMenuItem;
            // Serializing and deserializing yields a separate copy, so sorting it below leaves the
            // grid's bound array and its order untouched.
            XMLSerializer xs = new XMLSerializer();
            string xmlString = xs.Serialize<Models.PatientImplants_XML.ImplantEntries>(this._IDLDataObj);
            // "Summary" as the clicked item's text gives a summary report and any other text a
            // detailed one; when the copy has no entries, no report is built.
            Models.PatientImplants_XML.ImplantEntries IDLEntries = xs.Deserialize<ImplantEntries>(xmlString);

            // Check if ImplantEntry is not null
            if (IDLEntries.ImplantEntry != null)
            {
                // Sort the ImplantEntry array by ImplantDate (in descending order)
                var sortedImplantEntries = IDLEntries.ImplantEntry.OrderByDescending(entry => entry.ImplantDate.FMDate).ToArray();

                // Update the IDLEntries object with the sorted array
                IDLEntries.ImplantEntry = sortedImplantEntries;

                // Serialize the sorted IDLEntries object back to XML
                xmlString = xs.Serialize<ImplantEntries>(IDLEntries);

                // Apply the XSL template
                IDLHTMLReport IDLHTMLReport = new IDLHTMLReport(xmlString, Constants.Files.XSLIDLREPORT, mnuClicked.Text == "Summary" ? Constants.ReportType.Summary : Constants.ReportType.Detailed, false);
                IDLHTMLReport.Dispose();
            }





        }

        private void grdPatientImplantList_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            // Index of the ImplantDateExt sort descriptor, or -1 when the grid is not sorted by
            // that column.
            int implantDateSortIndex = -1;
            bool isDescending = false;

            for (int i = 0; i < e.Template.SortDescriptors.Count; i++)
            {
                if (e.Template.SortDescriptors[i].PropertyName == "ImplantDateExt")
                {
                    // Found a column with PropertyName equals to "ImplantDateExt"
                    implantDateSortIndex = i;
                    isDescending = e.Template.SortDescriptors[i].Direction == System.ComponentModel.ListSortDirection.Descending;
                    break; // Exit the loop since we found the required column index
                }
            }

            // When dates are compared, equal dates give 0 and later descriptors such as
            // Description are not consulted in this handler.
            if (implantDateSortIndex != -1)
            {
                // Compare the DateTime values of the specified columns.
                var date1 = IMPDate.ToIMPDate(e.Row1.Cells["ImplantDateExt"].Value.ToString()).DateTime;
                var date2 = IMPDate.ToIMPDate(e.Row2.Cells["ImplantDateExt"].Value.ToString()).DateTime;
                e.SortResult = date1.CompareTo(date2);

                // Reverse the sort result if the sort descriptor's direction is descending.
                e.SortResult = (isDescending ? -e.SortResult : e.SortResult);

            }
            else
            {
                // Otherwise, leave the sorting to the control.
                e.Handled = false;
            }
        }
    }
}
