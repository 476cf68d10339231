/*
 * Runs a modal search for one procedure code. The constructor picks ICD mode from a prefix in the
 * caller's text, runs a first search, then shows the form and blocks until it closes. Search turns
 * the options into an RPC name and a parameter string, calls the host, parses each returned line
 * into a Procedure and binds the list to the grid. Every option change empties the grid through
 * UpdateControls, and OK is enabled only while a row is selected.
 */
namespace RenbeLia.Views
{
    using RenbeLia.Models;
    using MSC.VC.Common;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    /// <summary>
    /// The grid is built with IEN, Code and Desc columns bound to Procedure properties. IEN has
    /// zero width, and rows are sorted ascending by Code, so the order on screen need not match the
    /// order the host returned.
    /// </summary>
    public class ProcedureLookup : Form
    {
        /// <summary>
        /// Holds components created with it, such as procedureBindingSource, so that Dispose
        /// releases them together with the form.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Binds the Constants.CodeSet enum to a combo column, showing each value's Description and
        /// storing its Value.
        /// </summary>
        private Telerik.WinControls.UI.Data.EnumBinder enumBinder1;
        private RadLabel lblLookupOption;
        private RadLabel lblCodeSets;
        private RadRadioButton rbLexicon;
        private RadRadioButton rbCPT;
        private RadLabel lblSearchValue;
        private RadTextBox tbSearch;
        private RadButton btnSearch;
        private RadLabel lblPrompt;
        private RadCheckBox cbMedical;
        private RadCheckBox cbSurgical;
        private BindingSource procedureBindingSource;
        private RadPanel radPanel1;
        private RadButton btnCancel;
        private RadButton btnOk;
        private RadGridView grdProcedure;
    #pragma warning disable IDE1006 // Naming Styles
    private Telerik.WinControls.RadThemeManager radThemeManager1;
    /// <summary>
    /// The only control Search reads to choose the code set. Lexicon and CPT both lead to the CPT
    /// branch and differ only in one flag of the parameter.
    /// </summary>
    private RadRadioButton rbICD;
    #pragma warning restore IDE1006 // Naming Styles

        /// <summary>
        /// All the work happens during construction, because the dialog is shown modally here. The
        /// procedure argument is replaced only when the user closes with OK while a row is
        /// selected; on Cancel, or with no selection, the caller's value is left as passed in.
        /// </summary>
        public ProcedureLookup(string search, ref Procedure procedure)
        {
            this.InitializeComponent();

            System.Globalization.CultureInfo cc = System.Globalization.CultureInfo.CurrentCulture;
            // The prefix test ignores case, so "ICD:", "icd:" and "I:" all switch to ICD mode; any
            // other text is searched as typed under the default option.
            bool icd = search.StartsWith("icd:", true, cc) || search.StartsWith("i:", true, cc);
            // Setting the radio may itself raise rbICD_CheckStateChanged and so call
            // UpdateControls. The explicit call after it still clears the grid and focuses the box
            // when the state does not change.
            this.rbICD.IsChecked = icd;
            this.UpdateControls();
            // Set after UpdateControls has focused the box. In ICD mode only piece 2 of the
            // ':'-separated text is kept, so the prefix is never sent to the host.
            this.tbSearch.Text = icd ? search.Piece(":", 2) : search;
            // The first search runs before ShowDialog, so matches for the passed text are already
            // in the grid when the form opens.
            this.Search();
            if (this.ShowDialog() == DialogResult.OK)
            {
                // The selection is checked again here. The value returned is the current row's
                // bound item, which is a Procedure because Search binds a list of them.
                if (this.grdProcedure.SelectedRows.Count > 0)
                {
                    procedure = (Procedure)this.grdProcedure.CurrentRow.DataBoundItem;
                }
            }
        }

        /// <summary>
        /// Called on every option change. The code-set boxes only feed the CPT parameter, so they
        /// are disabled in ICD mode. The grid is emptied so rows found under the old options cannot
        /// be picked, and the user must search again.
        /// </summary>
        private void UpdateControls()
        {
            this.lblCodeSets.Enabled = !this.rbICD.IsChecked;
            this.cbMedical.Enabled = !this.rbICD.IsChecked;
            this.cbSurgical.Enabled = !this.rbICD.IsChecked;
            this.grdProcedure.DataSource = new Procedure[0];
            this.lblPrompt.Visible = false;
            this.ActiveControl = this.tbSearch;
            this.tbSearch.SelectAll();
        }

        private void Search()
        {
            // With rbICD unchecked this is CPT whether Lexicon or CPT is chosen, so the switch
            // below always sets both param and rpc.
            Constants.CodeSet codeSet = this.rbICD.IsChecked ? Constants.CodeSet.ICD : Constants.CodeSet.CPT;
            // The status text and wait cursor set here are reset after parsing and at the end of
            // the method.
            VCInit.StatusText("Searching for matches...");
            Cursor.Current = Cursors.WaitCursor;
            this.lblPrompt.Visible = false;
            string param = String.Empty;
            string rpc = String.Empty;

            switch (codeSet)
            {
            case Constants.CodeSet.CPT:
                // The search text comes first, then "1" for Lexicon or "0" for CPT, then the
                // negation of each code-set box converted by ToInt. With both boxes checked, the
                // default, both flags come from false.
                param = this.tbSearch.Text + MFunctions.U +
                           (this.rbLexicon.IsChecked ? "1" : "0") + "^^" +
                           (!this.cbMedical.Checked).ToInt().ToString() + MFunctions.U +
                           (!this.cbSurgical.Checked).ToInt().ToString() + "^0^1^1^1^1^1";
                rpc = "BGOVCPT CPTLKUP";
                break;
            case Constants.CodeSet.ICD:
                // ICD text is upper-cased, so "abc" is sent as "ABC" to BGOVPRC LOOKUP, while CPT
                // text keeps its case.
                param = this.tbSearch.Text.ToUpper();
                rpc = "BGOVPRC LOOKUP";
                break;
            }
            ArrayList data = new ArrayList();
            data.Clear();
            // The host is called only when there is a parameter. The CPT string always contains
            // literals, so this skips only an ICD search with empty text, which then falls through
            // to the no-data branch.
            if (!String.IsNullOrEmpty(param) && !String.IsNullOrEmpty(rpc))
            {
                // Fills data with the host's reply, one entry per line; each entry is turned into
                // text before parsing.
                VCInit.CallRPCList(rpc, data, param);
            }
            System.Collections.Generic.List<Procedure> items = new System.Collections.Generic.List<Procedure>();
            for (int i = 0; i < data.Count; i++)
            {
                // The same code set that chose the RPC is passed in, so each line is read by the
                // parser for that RPC's reply.
                items.Add(Procedure.GetProcedure(data[i].ToString(), codeSet));
            }
            Cursor.Current = Cursors.Default;
            if (items.Count > 0)
            {
                // Binding the list replaces procedureBindingSource, set by the designer, as the
                // grid's data source.
                this.grdProcedure.DataSource = items;
                // Clearing the current row and the selection after binding keeps OK disabled until
                // the user picks a row, since SelectionChanged drives btnOk.
                this.grdProcedure.CurrentRow = null;
                this.grdProcedure.ClearSelection();
                // The count is built into the prompt, so three matches show "Select one of the 3
                // items."
                this.lblPrompt.Text = "Select one of the " + items.Count + " items.";
                this.lblPrompt.Visible = true;
                // Brings the first row into view after a rebind, even though nothing is selected.
                this.grdProcedure.TableElement.ScrollToRow(0);
            }
            else
            {
                // Emptied as UpdateControls does, so no row of an earlier search can be picked.
                this.grdProcedure.DataSource = new Procedure[0];
                // Shown inside the empty grid, because lblPrompt stays hidden on this path.
                this.grdProcedure.TableElement.Text = "No data found...";
            }
            // An empty string clears the "Searching for matches..." message set at the start.
            VCInit.StatusText("");
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.Search();
        }

        private void grdProcedure_SelectionChanged(object sender, EventArgs e)
        {
            // The only place OK is turned on. The designer starts it disabled, and each search or
            // option change that clears the selection turns it off again through this event.
            this.btnOk.Enabled = this.grdProcedure.SelectedRows.Count > 0;
        }

        private void tbSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same path as the Search button. Because it reacts
            // to KeyUp, the search runs once the key is released.
            if (e.KeyCode == Keys.Return)
            {
                this.btnSearch_Click(this.btnSearch, new System.EventArgs());
            }
        }

        private void grdProcedure_DoubleClick(object sender, EventArgs e)
        {
            // Accepts only when OK is enabled, so a double-click with no row selected leaves the
            // dialog open.
            if (this.btnOk.Enabled)
            {
                // Setting DialogResult closes the modal form, so ShowDialog in the constructor
                // returns OK and the current row is taken.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// All five option handlers call UpdateControls, so changing the mode, the lookup option or
        /// a code-set box clears the results and returns focus to the search box.
        /// </summary>
        private void rbICD_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void cbMedical_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void cbSurgical_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void rbCPT_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void rbLexicon_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not during finalization; the
            // null test covers a form whose container was never created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn1 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.enumBinder1 = new Telerik.WinControls.UI.Data.EnumBinder();
            this.lblLookupOption = new Telerik.WinControls.UI.RadLabel();
            this.rbLexicon = new Telerik.WinControls.UI.RadRadioButton();
            this.rbCPT = new Telerik.WinControls.UI.RadRadioButton();
            this.lblCodeSets = new Telerik.WinControls.UI.RadLabel();
            this.lblSearchValue = new Telerik.WinControls.UI.RadLabel();
            this.tbSearch = new Telerik.WinControls.UI.RadTextBox();
            this.btnSearch = new Telerik.WinControls.UI.RadButton();
            this.cbMedical = new Telerik.WinControls.UI.RadCheckBox();
            this.cbSurgical = new Telerik.WinControls.UI.RadCheckBox();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnOk = new Telerik.WinControls.UI.RadButton();
            this.grdProcedure = new Telerik.WinControls.UI.RadGridView();
            this.procedureBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblPrompt = new Telerik.WinControls.UI.RadLabel();
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager();
            this.rbICD = new Telerik.WinControls.UI.RadRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.lblLookupOption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbLexicon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCPT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCodeSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSearchValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMedical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSurgical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProcedure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProcedure.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.procedureBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPrompt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbICD)).BeginInit();
            this.SuspendLayout();
            // 
            // enumBinder1
            // 
            this.enumBinder1.Source = typeof(Constants.CodeSet);
            gridViewComboBoxColumn1.DataSource = this.enumBinder1;
            gridViewComboBoxColumn1.DataType = typeof(Constants.CodeSet);
            gridViewComboBoxColumn1.DisplayMember = "Description";
            gridViewComboBoxColumn1.FieldName = "CodeSet";
            gridViewComboBoxColumn1.HeaderText = "CodeSet";
            gridViewComboBoxColumn1.IsAutoGenerated = true;
            gridViewComboBoxColumn1.Name = "CodeSet";
            gridViewComboBoxColumn1.ValueMember = "Value";
            this.enumBinder1.Target = gridViewComboBoxColumn1;
            // 
            // lblLookupOption
            // 
            this.lblLookupOption.Location = new System.Drawing.Point(42, 12);
            this.lblLookupOption.Name = "lblLookupOption";
            this.lblLookupOption.Size = new System.Drawing.Size(81, 18);
            this.lblLookupOption.TabIndex = 0;
            this.lblLookupOption.Text = "Lookup Option";
            // 
            // rbLexicon
            // 
            this.rbLexicon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rbLexicon.Location = new System.Drawing.Point(129, 12);
            this.rbLexicon.Name = "rbLexicon";
            this.rbLexicon.Size = new System.Drawing.Size(58, 18);
            this.rbLexicon.TabIndex = 1;
            this.rbLexicon.Text = "Lexicon";
            this.rbLexicon.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.rbLexicon.CheckStateChanged += new System.EventHandler(this.rbLexicon_CheckStateChanged);
            // 
            // rbCPT
            // 
            this.rbCPT.Location = new System.Drawing.Point(204, 12);
            this.rbCPT.Name = "rbCPT";
            this.rbCPT.Size = new System.Drawing.Size(39, 18);
            this.rbCPT.TabIndex = 2;
            this.rbCPT.TabStop = false;
            this.rbCPT.Text = "CPT";
            this.rbCPT.CheckStateChanged += new System.EventHandler(this.rbCPT_CheckStateChanged);
            // 
            // lblCodeSets
            // 
            this.lblCodeSets.AutoSize = false;
            this.lblCodeSets.Location = new System.Drawing.Point(12, 69);
            this.lblCodeSets.Name = "lblCodeSets";
            this.lblCodeSets.Size = new System.Drawing.Size(70, 34);
            this.lblCodeSets.TabIndex = 3;
            this.lblCodeSets.Text = "Included Code Sets";
            this.lblCodeSets.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSearchValue
            // 
            this.lblSearchValue.Location = new System.Drawing.Point(12, 45);
            this.lblSearchValue.Name = "lblSearchValue";
            this.lblSearchValue.Size = new System.Drawing.Size(70, 18);
            this.lblSearchValue.TabIndex = 5;
            this.lblSearchValue.Text = "Search Value";
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(87, 43);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(281, 20);
            this.tbSearch.TabIndex = 6;
            this.tbSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyUp);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(374, 43);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(67, 20);
            this.btnSearch.TabIndex = 7;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // cbMedical
            // 
            this.cbMedical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMedical.Location = new System.Drawing.Point(113, 76);
            this.cbMedical.Name = "cbMedical";
            this.cbMedical.Size = new System.Drawing.Size(59, 18);
            this.cbMedical.TabIndex = 8;
            this.cbMedical.Text = "Medical";
            this.cbMedical.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.cbMedical.CheckStateChanged += new System.EventHandler(this.cbMedical_CheckStateChanged);
            // 
            // cbSurgical
            // 
            this.cbSurgical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSurgical.Location = new System.Drawing.Point(204, 76);
            this.cbSurgical.Name = "cbSurgical";
            this.cbSurgical.Size = new System.Drawing.Size(60, 18);
            this.cbSurgical.TabIndex = 9;
            this.cbSurgical.Text = "Surgical";
            this.cbSurgical.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.cbSurgical.CheckStateChanged += new System.EventHandler(this.cbSurgical_CheckStateChanged);
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.btnCancel);
            this.radPanel1.Controls.Add(this.btnOk);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel1.Location = new System.Drawing.Point(0, 285);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(453, 35);
            this.radPanel1.TabIndex = 10;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(356, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 20);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(247, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 20);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            // 
            // grdProcedure
            // 
            this.grdProcedure.AutoSizeRows = true;
            this.grdProcedure.BackColor = System.Drawing.SystemColors.Control;
            this.grdProcedure.Cursor = System.Windows.Forms.Cursors.Default;
            this.grdProcedure.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grdProcedure.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.grdProcedure.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdProcedure.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grdProcedure.Location = new System.Drawing.Point(0, 122);
            // 
            // 
            // 
            this.grdProcedure.MasterTemplate.AllowAddNewRow = false;
            this.grdProcedure.MasterTemplate.AllowDeleteRow = false;
            this.grdProcedure.MasterTemplate.AllowEditRow = false;
            this.grdProcedure.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewDecimalColumn1.DataType = typeof(ulong);
            gridViewDecimalColumn1.EnableExpressionEditor = false;
            gridViewDecimalColumn1.FieldName = "IEN";
            gridViewDecimalColumn1.HeaderText = "IEN";
            gridViewDecimalColumn1.IsAutoGenerated = true;
            gridViewDecimalColumn1.MinWidth = 0;
            gridViewDecimalColumn1.Name = "IEN";
            gridViewDecimalColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewDecimalColumn1.Width = 0;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "Code";
            gridViewTextBoxColumn1.HeaderText = "Code";
            gridViewTextBoxColumn1.IsAutoGenerated = true;
            gridViewTextBoxColumn1.Name = "Code";
            gridViewTextBoxColumn1.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewTextBoxColumn1.Width = 71;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "Desc";
            gridViewTextBoxColumn2.HeaderText = "Desc";
            gridViewTextBoxColumn2.IsAutoGenerated = true;
            gridViewTextBoxColumn2.Name = "Desc";
            gridViewTextBoxColumn2.Width = 363;
            this.grdProcedure.MasterTemplate.Columns.Add(gridViewDecimalColumn1);
            this.grdProcedure.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grdProcedure.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grdProcedure.MasterTemplate.DataSource = this.procedureBindingSource;
            sortDescriptor1.PropertyName = "Code";
            this.grdProcedure.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
            this.grdProcedure.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.grdProcedure.Name = "grdProcedure";
            this.grdProcedure.ReadOnly = true;
            this.grdProcedure.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grdProcedure.ShowGroupPanel = false;
            this.grdProcedure.Size = new System.Drawing.Size(453, 163);
            this.grdProcedure.TabIndex = 11;
            this.grdProcedure.SelectionChanged += new System.EventHandler(this.grdProcedure_SelectionChanged);
            this.grdProcedure.DoubleClick += new System.EventHandler(this.grdProcedure_DoubleClick);
            // 
            // procedureBindingSource
            // 
            this.procedureBindingSource.DataSource = typeof(RenbeLia.Models.Procedure);
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(12, 103);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(170, 18);
            this.lblPrompt.TabIndex = 12;
            this.lblPrompt.Text = "Select one of the following items";
            // 
            // rbICD
            // 
            this.rbICD.Location = new System.Drawing.Point(275, 12);
            this.rbICD.Name = "rbICD";
            this.rbICD.Size = new System.Drawing.Size(38, 18);
            this.rbICD.TabIndex = 13;
            this.rbICD.Text = "ICD";
            this.rbICD.CheckStateChanged += new System.EventHandler(this.rbICD_CheckStateChanged);
            // 
            // ProcedureLookup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 320);
            this.Controls.Add(this.rbICD);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.grdProcedure);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.cbSurgical);
            this.Controls.Add(this.cbMedical);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lblSearchValue);
            this.Controls.Add(this.lblCodeSets);
            this.Controls.Add(this.rbCPT);
            this.Controls.Add(this.rbLexicon);
            this.Controls.Add(this.lblLookupOption);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcedureLookup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Procedure Lookup";
            ((System.ComponentModel.ISupportInitialize)(this.lblLookupOption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbLexicon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCPT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCodeSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSearchValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMedical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSurgical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProcedure.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProcedure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.procedureBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPrompt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbICD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
