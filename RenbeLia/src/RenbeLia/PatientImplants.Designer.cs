namespace RenbeLia
{
    partial class PatientImplants
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientImplants));
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn10 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor2 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbImplDev = new System.Windows.Forms.ToolStripTextBox();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnShowAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuReports = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuBtnSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBtnDetailed = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radRichTextEditor1 = new Telerik.WinControls.UI.RadRichTextEditor();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.grdPatientImplantList = new Telerik.WinControls.UI.RadGridView();
            this.gridPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuView_Edit_Device = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInactive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInactive_Removed = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInactive_Expired = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInactive_EIE = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceEntriesDeviceEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radRichTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPatientImplantList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPatientImplantList.MasterTemplate)).BeginInit();
            this.gridPopupMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceEntriesDeviceEntryBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbImplDev,
            this.btnAdd,
            this.btnShowAll,
            this.toolStripSeparator1,
            this.mnuReports});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(567, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbImplDev
            // 
            this.tbImplDev.BackColor = System.Drawing.Color.SteelBlue;
            this.tbImplDev.ForeColor = System.Drawing.Color.Linen;
            this.tbImplDev.Name = "tbImplDev";
            this.tbImplDev.Size = new System.Drawing.Size(120, 25);
            this.tbImplDev.Text = "Implanted Devices";
            this.tbImplDev.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnAdd
            // 
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(109, 22);
            this.btnAdd.Text = "Add Implant Event";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnShowAll
            // 
            this.btnShowAll.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnShowAll.AutoSize = false;
            this.btnShowAll.CheckOnClick = true;
            this.btnShowAll.Enabled = false;
            this.btnShowAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnShowAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(73, 22);
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.ToolTipText = "Toggle to control items in list";
            this.btnShowAll.CheckedChanged += new System.EventHandler(this.BtnShowAll_CheckedChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // mnuReports
            // 
            this.mnuReports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBtnSummary,
            this.mnuBtnDetailed});
            this.mnuReports.Image = ((System.Drawing.Image)(resources.GetObject("mnuReports.Image")));
            this.mnuReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuReports.Name = "mnuReports";
            this.mnuReports.Size = new System.Drawing.Size(60, 22);
            this.mnuReports.Text = "Reports";
            // 
            // mnuBtnSummary
            // 
            this.mnuBtnSummary.Image = global::RenbeLia.Properties.Resources.SummaryView_16x_32;
            this.mnuBtnSummary.Name = "mnuBtnSummary";
            this.mnuBtnSummary.Size = new System.Drawing.Size(125, 22);
            this.mnuBtnSummary.Text = "Summary";
            this.mnuBtnSummary.Click += new System.EventHandler(this.mnuBtnReports_Click);
            // 
            // mnuBtnDetailed
            // 
            this.mnuBtnDetailed.Image = global::RenbeLia.Properties.Resources.Report_16x_32;
            this.mnuBtnDetailed.Name = "mnuBtnDetailed";
            this.mnuBtnDetailed.Size = new System.Drawing.Size(125, 22);
            this.mnuBtnDetailed.Text = "Detailed";
            this.mnuBtnDetailed.Click += new System.EventHandler(this.mnuBtnReports_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radRichTextEditor1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 269);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(567, 51);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            this.groupBox1.Visible = false;
            // 
            // radRichTextEditor1
            // 
            this.radRichTextEditor1.BorderColor = System.Drawing.Color.FromArgb(156, 189, 232);
            this.radRichTextEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radRichTextEditor1.Location = new System.Drawing.Point(3, 16);
            this.radRichTextEditor1.Name = "radRichTextEditor1";
            this.radRichTextEditor1.SelectionFill = System.Drawing.Color.FromArgb(128, 78, 158, 255);
            this.radRichTextEditor1.Size = new System.Drawing.Size(561, 32);
            this.radRichTextEditor1.TabIndex = 0;
            // 
            // grdPatientImplantList
            // 
            this.grdPatientImplantList.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.grdPatientImplantList.ContextMenuStrip = this.gridPopupMenu;
            this.grdPatientImplantList.Cursor = System.Windows.Forms.Cursors.Default;
            this.grdPatientImplantList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPatientImplantList.EnableCustomSorting = true;
            this.grdPatientImplantList.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.grdPatientImplantList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdPatientImplantList.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.grdPatientImplantList.Location = new System.Drawing.Point(0, 25);
            // 
            // 
            // 
            this.grdPatientImplantList.MasterTemplate.AllowAddNewRow = false;
            this.grdPatientImplantList.MasterTemplate.AllowCellContextMenu = false;
            this.grdPatientImplantList.MasterTemplate.AllowColumnReorder = false;
            this.grdPatientImplantList.MasterTemplate.AllowDeleteRow = false;
            this.grdPatientImplantList.MasterTemplate.AllowEditRow = false;
            this.grdPatientImplantList.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.DataType = typeof(ushort);
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "IEN";
            gridViewTextBoxColumn1.HeaderText = "IEN";
            gridViewTextBoxColumn1.MinWidth = 0;
            gridViewTextBoxColumn1.Name = "IEN";
            gridViewTextBoxColumn1.Width = 0;
            gridViewTextBoxColumn2.AllowNaturalSort = false;
            gridViewTextBoxColumn2.DataType = typeof(System.DateTime);
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "ImplantDate.Display";
            gridViewTextBoxColumn2.FormatString = "{0:MM/dd/yyyy}";
            gridViewTextBoxColumn2.HeaderText = "Implant Date";
            gridViewTextBoxColumn2.Name = "ImplantDateExt";
            gridViewTextBoxColumn2.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewTextBoxColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn2.Width = 74;
            gridViewTextBoxColumn3.AllowNaturalSort = false;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            gridViewTextBoxColumn3.HeaderText = "Device Category / Body Site";
            gridViewTextBoxColumn3.Name = "DeviceType_BodySite";
            gridViewTextBoxColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn3.Width = 144;
            gridViewTextBoxColumn4.AllowNaturalSort = false;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            gridViewTextBoxColumn4.FieldName = "Description";
            gridViewTextBoxColumn4.HeaderText = "Description";
            gridViewTextBoxColumn4.IsVisible = false;
            gridViewTextBoxColumn4.Multiline = true;
            gridViewTextBoxColumn4.Name = "Description";
            gridViewTextBoxColumn4.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewTextBoxColumn4.Width = 304;
            gridViewTextBoxColumn4.WrapText = true;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            gridViewTextBoxColumn5.FieldName = "Status";
            gridViewTextBoxColumn5.HeaderText = "Status";
            gridViewTextBoxColumn5.IsVisible = false;
            gridViewTextBoxColumn5.Name = "Status";
            gridViewTextBoxColumn5.ReadOnly = true;
            gridViewTextBoxColumn5.Width = 46;
            gridViewTextBoxColumn6.DataType = typeof(RenbeLia.Models.DTSSNOMEDItem);
            gridViewTextBoxColumn6.FieldName = "BodySite.EasyText";
            gridViewTextBoxColumn6.HeaderText = "Body Location";
            gridViewTextBoxColumn6.IsVisible = false;
            gridViewTextBoxColumn6.Name = "BodySite";
            gridViewTextBoxColumn6.Width = 46;
            gridViewTextBoxColumn7.FieldName = "PrimarySNOMEDDesc";
            gridViewTextBoxColumn7.HeaderText = "SNOMED";
            gridViewTextBoxColumn7.IsVisible = false;
            gridViewTextBoxColumn7.Name = "SNOMED";
            gridViewTextBoxColumn8.FieldName = "Category.Name";
            gridViewTextBoxColumn8.HeaderText = "Category Name";
            gridViewTextBoxColumn8.IsVisible = false;
            gridViewTextBoxColumn8.Name = "CategoryName";
            gridViewTextBoxColumn8.Width = 45;
            gridViewTextBoxColumn9.HeaderText = "Description / Primary GMDN Name";
            gridViewTextBoxColumn9.Multiline = true;
            gridViewTextBoxColumn9.Name = "Desc_GMDNName";
            gridViewTextBoxColumn9.Width = 331;
            gridViewTextBoxColumn9.WrapText = true;
            gridViewTextBoxColumn10.FieldName = "PrimaryGMDNName";
            gridViewTextBoxColumn10.HeaderText = "GMDN Name";
            gridViewTextBoxColumn10.IsVisible = false;
            gridViewTextBoxColumn10.Name = "GMDN_Name";
            gridViewTextBoxColumn10.Width = 46;
            this.grdPatientImplantList.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7,
            gridViewTextBoxColumn8,
            gridViewTextBoxColumn9,
            gridViewTextBoxColumn10});
            this.grdPatientImplantList.MasterTemplate.DataSource = this.deviceEntriesDeviceEntryBindingSource;
            this.grdPatientImplantList.MasterTemplate.EnableAlternatingRowColor = true;
            this.grdPatientImplantList.MasterTemplate.EnableCustomSorting = true;
            this.grdPatientImplantList.MasterTemplate.EnableGrouping = false;
            this.grdPatientImplantList.MasterTemplate.ShowFilteringRow = false;
            sortDescriptor1.PropertyName = "ImplantDateExt";
            sortDescriptor2.PropertyName = "Description";
            this.grdPatientImplantList.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1,
            sortDescriptor2});
            this.grdPatientImplantList.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.grdPatientImplantList.Name = "grdPatientImplantList";
            this.grdPatientImplantList.ReadOnly = true;
            this.grdPatientImplantList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // 
            // 
            this.grdPatientImplantList.RootElement.AutoSize = false;
            this.grdPatientImplantList.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 25, 240, 150);
            this.grdPatientImplantList.ShowGroupPanel = false;
            this.grdPatientImplantList.Size = new System.Drawing.Size(567, 244);
            this.grdPatientImplantList.TabIndex = 2;
            this.grdPatientImplantList.SelectionChanged += new System.EventHandler(this.GrdPatientDeviceList_SelectionChanged);
            this.grdPatientImplantList.RowsChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.GrdPatientDeviceList_RowsChanged);
            this.grdPatientImplantList.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdPatientDeviceList_CellDoubleClick);
            this.grdPatientImplantList.CustomFiltering += new Telerik.WinControls.UI.GridViewCustomFilteringEventHandler(this.GrdPatientDeviceList_CustomFiltering);
            this.grdPatientImplantList.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdPatientImplantList_CustomSorting);
            // 
            // gridPopupMenu
            // 
            this.gridPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuView_Edit_Device,
            this.mnuAddDevice,
            this.mnuInactive,
            this.mnuPrint});
            this.gridPopupMenu.Name = "contextMenuStrip1";
            this.gridPopupMenu.Size = new System.Drawing.Size(211, 92);
            this.gridPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.GridPopupMenu_Opening);
            // 
            // mnuView_Edit_Device
            // 
            this.mnuView_Edit_Device.Name = "mnuView_Edit_Device";
            this.mnuView_Edit_Device.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.mnuView_Edit_Device.Size = new System.Drawing.Size(210, 22);
            this.mnuView_Edit_Device.Text = "View/Edit Implant";
            this.mnuView_Edit_Device.Click += new System.EventHandler(this.MnuView_Edit_Device_Click);
            // 
            // mnuAddDevice
            // 
            this.mnuAddDevice.Name = "mnuAddDevice";
            this.mnuAddDevice.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuAddDevice.Size = new System.Drawing.Size(210, 22);
            this.mnuAddDevice.Text = "Add New Implant";
            this.mnuAddDevice.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // mnuInactive
            // 
            this.mnuInactive.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuInactive_Removed,
            this.mnuInactive_Expired,
            this.mnuInactive_EIE});
            this.mnuInactive.Name = "mnuInactive";
            this.mnuInactive.Size = new System.Drawing.Size(210, 22);
            this.mnuInactive.Text = "Set Inactive";
            // 
            // mnuInactive_Removed
            // 
            this.mnuInactive_Removed.Name = "mnuInactive_Removed";
            this.mnuInactive_Removed.Size = new System.Drawing.Size(194, 22);
            this.mnuInactive_Removed.Text = "Removed";
            this.mnuInactive_Removed.Click += new System.EventHandler(this.mnuInactive_Removed_Click);
            // 
            // mnuInactive_Expired
            // 
            this.mnuInactive_Expired.Name = "mnuInactive_Expired";
            this.mnuInactive_Expired.Size = new System.Drawing.Size(194, 22);
            this.mnuInactive_Expired.Text = "Expired/Nonfunctional";
            this.mnuInactive_Expired.Click += new System.EventHandler(this.mnuInactive_Expired_Click);
            // 
            // mnuInactive_EIE
            // 
            this.mnuInactive_EIE.Name = "mnuInactive_EIE";
            this.mnuInactive_EIE.Size = new System.Drawing.Size(194, 22);
            this.mnuInactive_EIE.Text = "Entered in Error";
            this.mnuInactive_EIE.Click += new System.EventHandler(this.mnuInactive_EIE_Click);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.Size = new System.Drawing.Size(210, 22);
            this.mnuPrint.Text = "Details";
            this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
            // 
            // deviceEntriesDeviceEntryBindingSource
            // 
            this.deviceEntriesDeviceEntryBindingSource.DataSource = typeof(RenbeLia.Models.PatientImplants_XML.ImplantEntry);
            // 
            // PatientImplants
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(567, 320);
            this.Controls.Add(this.grdPatientImplantList);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientImplants";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radRichTextEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPatientImplantList.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPatientImplantList)).EndInit();
            this.gridPopupMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deviceEntriesDeviceEntryBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripTextBox tbImplDev;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private Telerik.WinControls.UI.RadGridView grdPatientImplantList;
        private System.Windows.Forms.ContextMenuStrip gridPopupMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuView_Edit_Device;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDevice;
        private System.Windows.Forms.ToolStripMenuItem mnuInactive;
        private System.Windows.Forms.ToolStripMenuItem mnuInactive_Removed;
        private System.Windows.Forms.ToolStripMenuItem mnuInactive_Expired;
        private System.Windows.Forms.ToolStripMenuItem mnuInactive_EIE;
        private System.Windows.Forms.ToolStripButton btnShowAll;
        private System.Windows.Forms.BindingSource deviceEntriesDeviceEntryBindingSource;
        private Telerik.WinControls.UI.RadRichTextEditor radRichTextEditor1;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripDropDownButton mnuReports;
        private System.Windows.Forms.ToolStripMenuItem mnuBtnSummary;
        private System.Windows.Forms.ToolStripMenuItem mnuBtnDetailed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
