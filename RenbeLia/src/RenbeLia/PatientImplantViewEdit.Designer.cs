/*
 * Designer part of PatientImplantViewEdit: creates, lays out and binds the controls the form
 * declares and hooks their handlers. The shared implant fields sit at the top, the device strip,
 * device tabs and device detail panel are docked to the bottom above the Save/Cancel panel; the
 * device detail fields are bound to bsDeviceInfo and the description to bsImplant.
 */
namespace RenbeLia
{
    partial class PatientImplantViewEdit
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.Barcode.Symbology.QRCode qrCode1 = new Telerik.WinControls.UI.Barcode.Symbology.QRCode();
            this.cbHistorical = new Telerik.WinControls.UI.RadCheckBox();
            this.cboDeviceType = new Telerik.WinControls.UI.RadDropDownList();
            this.bsImplant = new System.Windows.Forms.BindingSource(this.components);
            this.bsDeviceInfo = new System.Windows.Forms.BindingSource(this.components);
            this.bsComments = new System.Windows.Forms.BindingSource(this.components);
            this.bsBodyLocation = new System.Windows.Forms.BindingSource(this.components);
            this.lblTopography = new Telerik.WinControls.UI.RadLabel();
            this.lblImplatedDate = new Telerik.WinControls.UI.RadLabel();
            this.lblFacility = new Telerik.WinControls.UI.RadLabel();
            this.lblProblem = new Telerik.WinControls.UI.RadLabel();
            this.lblProcedure = new Telerik.WinControls.UI.RadLabel();
            this.lblComments = new Telerik.WinControls.UI.RadLabel();
            this.btnSave = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.reComments = new Telerik.WinControls.UI.RadRichTextEditor();
            this.popEditor = new Telerik.WinControls.UI.RadPopupEditor();
            this.popNewCommentEditor = new Telerik.WinControls.UI.RadPopupContainer();
            this.btnEditorDiscard = new Telerik.WinControls.UI.RadButton();
            this.btnEditorSave = new Telerik.WinControls.UI.RadButton();
            this.tbNewComment = new Telerik.WinControls.UI.RadTextBox();
            this.pnlInactive = new Telerik.WinControls.UI.RadPanel();
            this.cbInactive = new Telerik.WinControls.UI.RadCheckBox();
            this.dtpInactiveDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.cboInactiveReason = new Telerik.WinControls.UI.RadDropDownList();
            this.rb1 = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblEntryEdited = new Telerik.WinControls.UI.RadLabel();
            this.peImplantDate = new Telerik.WinControls.UI.RadPopupEditor();
            this.stbProcedure = new SearchTextBox();
            this.pnlButtons = new Telerik.WinControls.UI.RadPanel();
            this.cbEditForm = new Telerik.WinControls.UI.RadCheckBox();
            this.pnlDeviceControls = new Telerik.WinControls.UI.RadPanel();
            this.lblProductID = new Telerik.WinControls.UI.RadLabel();
            this.lblSnomedCTDesc = new Telerik.WinControls.UI.RadLabel();
            this.tbSnomedCTDesc = new Telerik.WinControls.UI.RadTextBox();
            this.btnNLMSearch = new Telerik.WinControls.UI.RadButton();
            this.tbProductID = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.tlsDevice = new System.Windows.Forms.ToolStrip();
            this.btnDeviceAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeviceRemove = new System.Windows.Forms.ToolStripButton();
            this.tcbHistorical = new ToolStripCheckBox();
            this.pvDevices = new Telerik.WinControls.UI.RadPageView();
            this.lblImplantDesc = new Telerik.WinControls.UI.RadLabel();
            this.tbImplantDesc = new Telerik.WinControls.UI.RadTextBox();
            this.lblImplanter = new Telerik.WinControls.UI.RadLabel();
            this.stbImplanter = new SearchTextBox();
            this.btnDI = new System.Windows.Forms.Button();
            this.btnUDI = new System.Windows.Forms.Button();
            this.cbLatex = new Telerik.WinControls.UI.RadCheckBox();
            this.tbMRISafety = new Telerik.WinControls.UI.RadTextBox();
            this.lblMRISafety = new Telerik.WinControls.UI.RadLabel();
            this.cbHCTP = new Telerik.WinControls.UI.RadCheckBox();
            this.lblManufDate = new Telerik.WinControls.UI.RadLabel();
            this.lblExpirationDate = new Telerik.WinControls.UI.RadLabel();
            this.dtpExpirationDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.dtpManufDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.lblSnomedID = new Telerik.WinControls.UI.RadLabel();
            this.tbSnomedID = new Telerik.WinControls.UI.RadTextBox();
            this.lblSerialNum = new Telerik.WinControls.UI.RadLabel();
            this.tbSerialNum = new Telerik.WinControls.UI.RadTextBox();
            this.lblVersion_Model = new Telerik.WinControls.UI.RadLabel();
            this.lblProduct_BrandName = new Telerik.WinControls.UI.RadLabel();
            this.lblLot_Batch = new Telerik.WinControls.UI.RadLabel();
            this.lblManufacturer = new Telerik.WinControls.UI.RadLabel();
            this.tbVersion_Model = new Telerik.WinControls.UI.RadTextBox();
            this.tbLot_Batch = new Telerik.WinControls.UI.RadTextBox();
            this.tbProduct_BrandName = new Telerik.WinControls.UI.RadTextBox();
            this.tbManufacturer = new Telerik.WinControls.UI.RadTextBox();
            this.lblUMLSKey = new Telerik.WinControls.UI.RadLabel();
            this.lblDeviceType = new Telerik.WinControls.UI.RadLabel();
            this.cboProblem = new Telerik.WinControls.UI.RadDropDownList();
            this.stbFacility = new SearchTextBox();
            this.radBarcode1 = new Telerik.WinControls.UI.RadBarcode();
            this.lblDeviceDesc = new Telerik.WinControls.UI.RadLabel();
            this.tbDeviceDesc = new Telerik.WinControls.UI.RadTextBox();
            this.lblNoDevices = new Telerik.WinControls.UI.RadLabel();
            this.lblViewUDI_DI_Buttons = new Telerik.WinControls.UI.RadLabel();
            this.tbGMDNName = new Telerik.WinControls.UI.RadTextBox();
            this.lblGMDNName = new Telerik.WinControls.UI.RadLabel();
            this.lblImplanterOverall = new Telerik.WinControls.UI.RadLabel();
            this.stbImplanterOverall = new SearchTextBox();
            this.cboBodyLocation = new System.Windows.Forms.ComboBox();
            this.btnPopEditor = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.cbHistorical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDeviceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTopography)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplatedDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProblem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProcedure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popNewCommentEditor)).BeginInit();
            this.popNewCommentEditor.PanelContainer.SuspendLayout();
            this.popNewCommentEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditorDiscard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditorSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNewComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlInactive)).BeginInit();
            this.pnlInactive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboInactiveReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpInactiveDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInactive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsImplant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDeviceInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEntryEdited)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peImplantDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbProcedure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDeviceControls)).BeginInit();
            this.pnlDeviceControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblProductID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSnomedCTDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSnomedCTDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNLMSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProductID)).BeginInit();
            this.tbProductID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pvDevices)).BeginInit();
            this.tlsDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplantDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbImplantDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplanter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbImplanter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLatex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMRISafety)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMRISafety)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHCTP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblManufDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExpirationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpExpirationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpManufDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSnomedID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSnomedID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSerialNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVersion_Model)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProduct_BrandName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLot_Batch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblManufacturer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVersion_Model)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLot_Batch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProduct_BrandName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacturer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUMLSKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDeviceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboProblem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEditForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBodyLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBarcode1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDeviceDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDeviceDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNoDevices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblViewUDI_DI_Buttons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbGMDNName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblGMDNName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplanterOverall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbImplanterOverall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPopEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // cbHistorical
            // 
            this.cbHistorical.Location = new System.Drawing.Point(150, 12);
            this.cbHistorical.Name = "cbHistorical";
            this.cbHistorical.Size = new System.Drawing.Size(332, 18);
            this.cbHistorical.TabIndex = 99;
            this.cbHistorical.Text = "Check here to enter Historical device or if scanner/search error";
            this.cbHistorical.Visible = false;
            this.cbHistorical.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.CbHistorical_ToggleStateChanged);
            // 
            // cboDeviceType
            // 
            this.cboDeviceType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cboDeviceType.Location = new System.Drawing.Point(22, 44);
            this.cboDeviceType.Name = "cboDeviceType";
            this.cboDeviceType.NullText = "Select category";
            this.cboDeviceType.Size = new System.Drawing.Size(226, 20);
            this.cboDeviceType.TabIndex = 0;
            this.cboDeviceType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboDeviceType_SelectedIndexChanged_1);
            // 
            // bsImplant
            // 
            this.bsImplant.DataSource = typeof(RenbeLia.Models.PatientImplants_XML.ImplantEntry);
            // 
            // bsDeviceInfo
            // 
            this.bsDeviceInfo.DataSource = typeof(RenbeLia.Models.NLMDeviceSummary);
            this.bsDeviceInfo.CurrentChanged += new System.EventHandler(this.bsDeviceInfo_CurrentChanged);
            // 
            // lblDeviceType
            // 
            this.lblDeviceType.Location = new System.Drawing.Point(22, 65);
            this.lblDeviceType.Name = "lblDeviceType";
            this.lblDeviceType.Size = new System.Drawing.Size(92, 18);
            this.lblDeviceType.TabIndex = 3;
            this.lblDeviceType.Text = "Device Category*";
            // 
            // tbImplantDesc
            // 
            this.tbImplantDesc.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsImplant, "Description", true));
            this.tbImplantDesc.Location = new System.Drawing.Point(291, 44);
            this.tbImplantDesc.MaxLength = 75;
            this.tbImplantDesc.Name = "tbImplantDesc";
            this.tbImplantDesc.NullText = "(Free text, up to 75 characters)";
            this.tbImplantDesc.ShowNullText = true;
            this.tbImplantDesc.Size = new System.Drawing.Size(345, 20);
            this.tbImplantDesc.TabIndex = 1;
            this.tbImplantDesc.TextChanged += new System.EventHandler(this.tbImplantDesc_TextChanged);
            // 
            // lblImplantDesc
            // 
            this.lblImplantDesc.Location = new System.Drawing.Point(291, 65);
            this.lblImplantDesc.Name = "lblImplantDesc";
            this.lblImplantDesc.Size = new System.Drawing.Size(109, 18);
            this.lblImplantDesc.TabIndex = 5;
            this.lblImplantDesc.Text = "Implant Description*";
            // 
            // cboBodyLocation
            // 
            this.cboBodyLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBodyLocation.Enabled = false;
            this.cboBodyLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboBodyLocation.FormattingEnabled = true;
            this.cboBodyLocation.Location = new System.Drawing.Point(22, 88);
            this.cboBodyLocation.Name = "cboBodyLocation";
            this.cboBodyLocation.Size = new System.Drawing.Size(226, 21);
            this.cboBodyLocation.TabIndex = 2;
            this.cboBodyLocation.SelectionChangeCommitted += new System.EventHandler(this.cboBodyLocation_SelectionChangeCommitted);
            // 
            // lblTopography
            // 
            this.lblTopography.Location = new System.Drawing.Point(18, 110);
            this.lblTopography.Name = "lblTopography";
            this.lblTopography.Size = new System.Drawing.Size(141, 18);
            this.lblTopography.TabIndex = 9;
            this.lblTopography.Text = "Implant Location (optional)";
            // 
            // peImplantDate
            // 
            this.peImplantDate.Location = new System.Drawing.Point(263, 89);
            this.peImplantDate.Name = "peImplantDate";
            this.peImplantDate.ShowTextBox = false;
            this.peImplantDate.Size = new System.Drawing.Size(102, 20);
            this.peImplantDate.TabIndex = 3;
            this.peImplantDate.Text = "Select Date";
            this.peImplantDate.PopupOpening += new System.ComponentModel.CancelEventHandler(this.peImplantDate_PopupOpening);
            this.peImplantDate.PopupClosed += new Telerik.WinControls.UI.RadPopupClosedEventHandler(this.peImplantDate_PopupClosed);
            this.peImplantDate.TextChanged += new System.EventHandler(this.peImplantDate_TextChanged);
            // 
            // lblImplatedDate
            // 
            this.lblImplatedDate.Location = new System.Drawing.Point(262, 109);
            this.lblImplatedDate.Name = "lblImplatedDate";
            this.lblImplatedDate.Size = new System.Drawing.Size(88, 18);
            this.lblImplatedDate.TabIndex = 11;
            this.lblImplatedDate.Text = "Implanted Date*";
            // 
            // stbFacility
            // 
            this.stbFacility.Location = new System.Drawing.Point(423, 73);
            this.stbFacility.Name = "stbFacility";
            this.stbFacility.NullText = "(Defaults to local facility)";
            this.stbFacility.ReadOnly = true;
            this.stbFacility.Size = new System.Drawing.Size(213, 21);
            this.stbFacility.TabIndex = 4;
            this.stbFacility.Search += new System.EventHandler<SearchTextBox.SearchBoxEventArgs>(this.stbFacility_Search);
            this.stbFacility.TextChanged += new System.EventHandler(this.stbFacility_TextChanged);
            // 
            // lblFacility
            // 
            this.lblFacility.Location = new System.Drawing.Point(423, 94);
            this.lblFacility.Name = "lblFacility";
            this.lblFacility.Size = new System.Drawing.Size(112, 18);
            this.lblFacility.TabIndex = 7;
            this.lblFacility.Text = "Implanted at (facility)";
            // 
            // stbImplanterOverall
            // 
            this.stbImplanterOverall.Location = new System.Drawing.Point(424, 114);
            this.stbImplanterOverall.Name = "stbImplanterOverall";
            this.stbImplanterOverall.NullText = "Enter person implanting device";
            this.stbImplanterOverall.ReadOnly = true;
            this.stbImplanterOverall.Size = new System.Drawing.Size(212, 21);
            this.stbImplanterOverall.TabIndex = 5;
            this.stbImplanterOverall.Search += new System.EventHandler<SearchTextBox.SearchBoxEventArgs>(this.stbImplanterOverall_Search);
            this.stbImplanterOverall.TextChanged += new System.EventHandler(this.stbImplanterOverall_TextChanged);
            // 
            // lblImplanterOverall
            // 
            this.lblImplanterOverall.Location = new System.Drawing.Point(424, 136);
            this.lblImplanterOverall.Name = "lblImplanterOverall";
            this.lblImplanterOverall.Size = new System.Drawing.Size(54, 18);
            this.lblImplanterOverall.TabIndex = 13;
            this.lblImplanterOverall.Text = "Implanter";
            // 
            // cboProblem
            // 
            this.cboProblem.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cboProblem.EnableAlternatingItemColor = true;
            this.cboProblem.Location = new System.Drawing.Point(19, 135);
            this.cboProblem.Name = "cboProblem";
            this.cboProblem.NullText = "Select Problem";
            this.cboProblem.Size = new System.Drawing.Size(346, 20);
            this.cboProblem.TabIndex = 6;
            this.cboProblem.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboProblem_SelectedIndexChanged);
            // 
            // lblProblem
            // 
            this.lblProblem.Location = new System.Drawing.Point(18, 156);
            this.lblProblem.Name = "lblProblem";
            this.lblProblem.Size = new System.Drawing.Size(156, 18);
            this.lblProblem.TabIndex = 15;
            this.lblProblem.Text = "Associated Problem (optional)";
            // 
            // stbProcedure
            // 
            this.stbProcedure.Location = new System.Drawing.Point(398, 156);
            this.stbProcedure.Name = "stbProcedure";
            this.stbProcedure.NullText = "Enter procedure code";
            this.stbProcedure.ReadOnly = true;
            this.stbProcedure.ShowNullText = true;
            this.stbProcedure.Size = new System.Drawing.Size(220, 21);
            this.stbProcedure.TabIndex = 7;
            this.toolTip1.SetToolTip(this.stbProcedure, "Enter 3 or more characters");
            this.stbProcedure.Search += new System.EventHandler<SearchTextBox.SearchBoxEventArgs>(this.stbProcedure_Search);
            this.stbProcedure.TextChanged += new System.EventHandler(this.stbProcedure_TextChanged);
            // 
            // lblProcedure
            // 
            this.lblProcedure.Location = new System.Drawing.Point(398, 177);
            this.lblProcedure.Name = "lblProcedure";
            this.lblProcedure.Size = new System.Drawing.Size(143, 18);
            this.lblProcedure.TabIndex = 17;
            this.lblProcedure.Text = "Procedure - CPT/ICD-10 PC";
            this.toolTip1.SetToolTip(this.lblProcedure, "A Visit  must be selected  to enter  a procedure");
            // 
            // lblComments
            // 
            this.lblComments.Location = new System.Drawing.Point(18, 177);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(60, 18);
            this.lblComments.TabIndex = 47;
            this.lblComments.Text = "Comments";
            // 
            // reComments
            // 
            this.reComments.AcceptsTab = false;
            this.reComments.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(189)))), ((int)(((byte)(232)))));
            this.reComments.Font = new System.Drawing.Font("Segoe UI", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reComments.IsReadOnly = true;
            this.reComments.Location = new System.Drawing.Point(19, 198);
            this.reComments.Name = "reComments";
            this.reComments.Size = new System.Drawing.Size(586, 89);
            this.reComments.TabIndex = 19;
            this.reComments.TabStop = false;
            this.reComments.TextChanged += new System.EventHandler(this.reComments_TextChanged);
            // 
            // rb1
            // 
            this.rb1.Location = new System.Drawing.Point(611, 198);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(25, 25);
            this.rb1.TabIndex = 98;
            this.rb1.TabStop = false;
            this.rb1.Text = "";
            this.rb1.Visible = false;
            // 
            // btnPopEditor
            // 
            this.btnPopEditor.Location = new System.Drawing.Point(18, 293);
            this.btnPopEditor.Name = "btnPopEditor";
            this.btnPopEditor.Size = new System.Drawing.Size(155, 21);
            this.btnPopEditor.TabIndex = 8;
            this.btnPopEditor.Text = "Add Comment";
            this.btnPopEditor.Click += new System.EventHandler(this.btnPopEditor_Click);
            this.btnPopEditor.Leave += new System.EventHandler(this.btnPopEditor_Leave);
            // 
            // popEditor
            // 
            this.popEditor.AssociatedControl = this.popNewCommentEditor;
            this.popEditor.AutoSize = false;
            this.popEditor.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.popEditor.Location = new System.Drawing.Point(18, 293);
            this.popEditor.Name = "popEditor";
            this.popEditor.ShowTextBox = false;
            this.popEditor.Size = new System.Drawing.Size(155, 20);
            this.popEditor.TabIndex = 18;
            this.popEditor.Text = "Add Comment";
            this.popEditor.PopupOpened += new System.EventHandler(this.PopEditor_PopupOpened);
            this.popEditor.PopupClosed += new Telerik.WinControls.UI.RadPopupClosedEventHandler(this.popEditor_PopupClosed);
            // 
            // popNewCommentEditor
            // 
            this.popNewCommentEditor.Location = new System.Drawing.Point(624, 141);
            this.popNewCommentEditor.Name = "popNewCommentEditor";
            // 
            // popNewCommentEditor.PanelContainer
            // 
            this.popNewCommentEditor.PanelContainer.Controls.Add(this.btnEditorDiscard);
            this.popNewCommentEditor.PanelContainer.Controls.Add(this.btnEditorSave);
            this.popNewCommentEditor.PanelContainer.Controls.Add(this.tbNewComment);
            this.popNewCommentEditor.PanelContainer.Size = new System.Drawing.Size(335, 188);
            this.popNewCommentEditor.Size = new System.Drawing.Size(337, 190);
            this.popNewCommentEditor.TabIndex = 53;
            // 
            // btnEditorDiscard
            // 
            this.btnEditorDiscard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditorDiscard.Location = new System.Drawing.Point(188, 151);
            this.btnEditorDiscard.Name = "btnEditorDiscard";
            this.btnEditorDiscard.Size = new System.Drawing.Size(102, 24);
            this.btnEditorDiscard.TabIndex = 5;
            this.btnEditorDiscard.Text = "Discard";
            this.btnEditorDiscard.Click += new System.EventHandler(this.BtnEditorDiscard_Click);
            // 
            // btnEditorSave
            // 
            this.btnEditorSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditorSave.Enabled = false;
            this.btnEditorSave.Location = new System.Drawing.Point(43, 151);
            this.btnEditorSave.Name = "btnEditorSave";
            this.btnEditorSave.Size = new System.Drawing.Size(108, 24);
            this.btnEditorSave.TabIndex = 4;
            this.btnEditorSave.Text = "Save";
            this.btnEditorSave.Click += new System.EventHandler(this.BtnEditorSave_Click);
            // 
            // tbNewComment
            // 
            this.tbNewComment.AcceptsReturn = true;
            this.tbNewComment.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbNewComment.Location = new System.Drawing.Point(0, 0);
            this.tbNewComment.Multiline = true;
            this.tbNewComment.Name = "tbNewComment";
            this.tbNewComment.NullText = "Enter a new comment here.";
            this.tbNewComment.RootElement.StretchVertically = true;
            this.tbNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbNewComment.Size = new System.Drawing.Size(335, 136);
            this.tbNewComment.TabIndex = 3;
            this.tbNewComment.TextChanged += new System.EventHandler(this.TbNewComment_TextChanged);
            // 
            // pnlInactive
            // 
            this.pnlInactive.Controls.Add(this.cbInactive);
            this.pnlInactive.Controls.Add(this.dtpInactiveDate);
            this.pnlInactive.Controls.Add(this.cboInactiveReason);
            this.pnlInactive.Location = new System.Drawing.Point(190, 291);
            this.pnlInactive.Name = "pnlInactive";
            this.pnlInactive.Size = new System.Drawing.Size(446, 24);
            this.pnlInactive.TabIndex = 9;
            this.pnlInactive.Visible = false;
            // 
            // cbInactive
            // 
            this.cbInactive.Location = new System.Drawing.Point(3, 3);
            this.cbInactive.Name = "cbInactive";
            this.cbInactive.Size = new System.Drawing.Size(80, 18);
            this.cbInactive.TabIndex = 0;
            this.cbInactive.Text = "Inactive on";
            this.cbInactive.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.cbInactive_ToggleStateChanged);
            // 
            // dtpInactiveDate
            // 
            this.dtpInactiveDate.Enabled = false;
            this.dtpInactiveDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpInactiveDate.Location = new System.Drawing.Point(90, 2);
            this.dtpInactiveDate.Name = "dtpInactiveDate";
            this.dtpInactiveDate.Size = new System.Drawing.Size(100, 20);
            this.dtpInactiveDate.TabIndex = 1;
            // 
            // cboInactiveReason
            // 
            this.cboInactiveReason.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cboInactiveReason.Enabled = false;
            this.cboInactiveReason.Items.Add("Removed");
            this.cboInactiveReason.Items.Add("Expired/Nonfunctional");
            this.cboInactiveReason.Items.Add("Entered in Error");
            this.cboInactiveReason.Location = new System.Drawing.Point(200, 2);
            this.cboInactiveReason.Name = "cboInactiveReason";
            this.cboInactiveReason.NullText = "Select reason";
            this.cboInactiveReason.Size = new System.Drawing.Size(240, 20);
            this.cboInactiveReason.TabIndex = 2;
            this.cboInactiveReason.PopupClosing += new Telerik.WinControls.UI.RadPopupClosingEventHandler(this.cboInactiveReason_PopupClosing);
            // 
            // tlsDevice
            // 
            this.tlsDevice.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlsDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDeviceAdd,
            this.toolStripSeparator1,
            this.btnDeviceRemove,
            this.tcbHistorical});
            this.tlsDevice.Location = new System.Drawing.Point(0, 317);
            this.tlsDevice.Name = "tlsDevice";
            this.tlsDevice.Size = new System.Drawing.Size(660, 25);
            this.tlsDevice.TabIndex = 20;
            this.tlsDevice.Text = "toolStrip1";
            // 
            // btnDeviceAdd
            // 
            this.btnDeviceAdd.Image = global::RenbeLia.Properties.Resources.AddItem_16x_32;
            this.btnDeviceAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeviceAdd.Name = "btnDeviceAdd";
            this.btnDeviceAdd.Size = new System.Drawing.Size(96, 22);
            this.btnDeviceAdd.Text = "Add a Device";
            this.btnDeviceAdd.Click += new System.EventHandler(this.btnDeviceAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDeviceRemove
            // 
            this.btnDeviceRemove.Image = global::RenbeLia.Properties.Resources.RemoveFromCollection_16x_24;
            this.btnDeviceRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeviceRemove.Name = "btnDeviceRemove";
            this.btnDeviceRemove.Size = new System.Drawing.Size(117, 22);
            this.btnDeviceRemove.Text = "Remove a Device";
            this.btnDeviceRemove.Click += new System.EventHandler(this.btnDeviceRemove_Click);
            // 
            // tcbHistorical
            // 
            this.tcbHistorical.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tcbHistorical.isChecked = false;
            this.tcbHistorical.Name = "tcbHistorical";
            this.tcbHistorical.Readonly = false;
            this.tcbHistorical.Size = new System.Drawing.Size(248, 22);
            this.tcbHistorical.Text = "Checked if device info was manually entered  ";
            this.tcbHistorical.ToggleStateChanged += new System.EventHandler(this.tcbHistorical_ToggleStateChanged);
            // 
            // pvDevices
            // 
            this.pvDevices.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pvDevices.Location = new System.Drawing.Point(0, 342);
            this.pvDevices.Name = "pvDevices";
            this.pvDevices.Size = new System.Drawing.Size(660, 32);
            this.pvDevices.TabIndex = 21;
            this.pvDevices.PageAdded += new System.EventHandler<Telerik.WinControls.UI.RadPageViewEventArgs>(this.pvDevices_PageAdded);
            this.pvDevices.PageRemoved += new System.EventHandler<Telerik.WinControls.UI.RadPageViewEventArgs>(this.pvDevices_PageRemoved);
            this.pvDevices.SelectedPageChanged += new System.EventHandler(this.pvDevices_SelectedPageChanged);
            // 
            // pnlDeviceControls
            // 
            this.pnlDeviceControls.Controls.Add(this.lblNoDevices);
            this.pnlDeviceControls.Controls.Add(this.tbGMDNName);
            this.pnlDeviceControls.Controls.Add(this.lblGMDNName);
            this.pnlDeviceControls.Controls.Add(this.lblViewUDI_DI_Buttons);
            this.pnlDeviceControls.Controls.Add(this.tbManufacturer);
            this.pnlDeviceControls.Controls.Add(this.lblDeviceDesc);
            this.pnlDeviceControls.Controls.Add(this.tbDeviceDesc);
            this.pnlDeviceControls.Controls.Add(this.radBarcode1);
            this.pnlDeviceControls.Controls.Add(this.lblImplanter);
            this.pnlDeviceControls.Controls.Add(this.stbImplanter);
            this.pnlDeviceControls.Controls.Add(this.cbLatex);
            this.pnlDeviceControls.Controls.Add(this.lblMRISafety);
            this.pnlDeviceControls.Controls.Add(this.tbMRISafety);
            this.pnlDeviceControls.Controls.Add(this.tbSnomedID);
            this.pnlDeviceControls.Controls.Add(this.lblSnomedID);
            this.pnlDeviceControls.Controls.Add(this.dtpManufDate);
            this.pnlDeviceControls.Controls.Add(this.dtpExpirationDate);
            this.pnlDeviceControls.Controls.Add(this.lblExpirationDate);
            this.pnlDeviceControls.Controls.Add(this.lblManufDate);
            this.pnlDeviceControls.Controls.Add(this.btnDI);
            this.pnlDeviceControls.Controls.Add(this.lblUMLSKey);
            this.pnlDeviceControls.Controls.Add(this.btnUDI);
            this.pnlDeviceControls.Controls.Add(this.cbHCTP);
            this.pnlDeviceControls.Controls.Add(this.tbProduct_BrandName);
            this.pnlDeviceControls.Controls.Add(this.tbLot_Batch);
            this.pnlDeviceControls.Controls.Add(this.tbVersion_Model);
            this.pnlDeviceControls.Controls.Add(this.lblManufacturer);
            this.pnlDeviceControls.Controls.Add(this.lblLot_Batch);
            this.pnlDeviceControls.Controls.Add(this.lblProduct_BrandName);
            this.pnlDeviceControls.Controls.Add(this.lblVersion_Model);
            this.pnlDeviceControls.Controls.Add(this.tbSerialNum);
            this.pnlDeviceControls.Controls.Add(this.lblSerialNum);
            this.pnlDeviceControls.Controls.Add(this.tbSnomedCTDesc);
            this.pnlDeviceControls.Controls.Add(this.lblSnomedCTDesc);
            this.pnlDeviceControls.Controls.Add(this.lblProductID);
            this.pnlDeviceControls.Controls.Add(this.btnNLMSearch);
            this.pnlDeviceControls.Controls.Add(this.tbProductID);
            this.pnlDeviceControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlDeviceControls.Location = new System.Drawing.Point(0, 374);
            this.pnlDeviceControls.Name = "pnlDeviceControls";
            this.pnlDeviceControls.Size = new System.Drawing.Size(660, 307);
            this.pnlDeviceControls.TabIndex = 23;
            // 
            // tbProductID
            // 
            this.tbProductID.Controls.Add(this.radLabel3);
            this.tbProductID.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "SearchValue", true));
            this.tbProductID.Location = new System.Drawing.Point(18, 6);
            this.tbProductID.Name = "tbProductID";
            this.tbProductID.NullText = "Enter or Scan from Product Barcode";
            this.tbProductID.ShowNullText = true;
            this.tbProductID.Size = new System.Drawing.Size(323, 20);
            this.tbProductID.TabIndex = 0;
            this.tbProductID.Tag = "";
            this.tbProductID.TextChanged += new System.EventHandler(this.tbProductID_TextChanged);
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(3, 26);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(55, 18);
            this.radLabel3.TabIndex = 0;
            this.radLabel3.Text = "radLabel3";
            // 
            // lblProductID
            // 
            this.lblProductID.Location = new System.Drawing.Point(18, 27);
            this.lblProductID.Name = "lblProductID";
            this.lblProductID.Size = new System.Drawing.Size(93, 18);
            this.lblProductID.TabIndex = 1;
            this.lblProductID.Tag = "2";
            this.lblProductID.Text = "Product Identifier";
            // 
            // btnNLMSearch
            // 
            this.btnNLMSearch.Enabled = false;
            this.btnNLMSearch.Location = new System.Drawing.Point(365, 6);
            this.btnNLMSearch.Name = "btnNLMSearch";
            this.btnNLMSearch.Size = new System.Drawing.Size(72, 20);
            this.btnNLMSearch.TabIndex = 2;
            this.btnNLMSearch.Text = "Search";
            this.btnNLMSearch.Click += new System.EventHandler(this.btnNLMSearch_Click);
            // 
            // radBarcode1
            // 
            this.radBarcode1.AutoSize = true;
            this.radBarcode1.Location = new System.Drawing.Point(452, 3);
            this.radBarcode1.Margin = new System.Windows.Forms.Padding(0);
            this.radBarcode1.Name = "radBarcode1";
            this.radBarcode1.Size = new System.Drawing.Size(29, 29);
            qrCode1.Version = 1;
            this.radBarcode1.Symbology = qrCode1;
            this.radBarcode1.TabIndex = 3;
            this.radBarcode1.Text = "radBarcode1";
            this.radBarcode1.Value = "12345";
            this.radBarcode1.Click += new System.EventHandler(this.radBarcode1_Click);
            // 
            // btnUDI
            // 
            this.btnUDI.Location = new System.Drawing.Point(522, 6);
            this.btnUDI.Name = "btnUDI";
            this.btnUDI.Size = new System.Drawing.Size(42, 20);
            this.btnUDI.TabIndex = 29;
            this.btnUDI.Text = "UDI";
            this.btnUDI.UseVisualStyleBackColor = true;
            this.btnUDI.Visible = false;
            this.btnUDI.Click += new System.EventHandler(this.btnUDI_Click);
            // 
            // btnDI
            // 
            this.btnDI.Location = new System.Drawing.Point(570, 6);
            this.btnDI.Name = "btnDI";
            this.btnDI.Size = new System.Drawing.Size(35, 20);
            this.btnDI.TabIndex = 30;
            this.btnDI.Text = "DI";
            this.btnDI.UseVisualStyleBackColor = true;
            this.btnDI.Visible = false;
            this.btnDI.Click += new System.EventHandler(this.btnDI_Click);
            // 
            // lblViewUDI_DI_Buttons
            // 
            this.lblViewUDI_DI_Buttons.Location = new System.Drawing.Point(642, 6);
            this.lblViewUDI_DI_Buttons.Name = "lblViewUDI_DI_Buttons";
            this.lblViewUDI_DI_Buttons.Size = new System.Drawing.Size(15, 18);
            this.lblViewUDI_DI_Buttons.TabIndex = 31;
            this.lblViewUDI_DI_Buttons.Text = "   ";
            this.lblViewUDI_DI_Buttons.Click += new System.EventHandler(this.lblViewUDI_DI_Buttons_Click);
            // 
            // tbSnomedCTDesc
            // 
            this.tbSnomedCTDesc.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbSnomedCTDesc.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "SNOMED_CT_NAME", true));
            this.tbSnomedCTDesc.Location = new System.Drawing.Point(337, 35);
            this.tbSnomedCTDesc.Name = "tbSnomedCTDesc";
            this.tbSnomedCTDesc.ReadOnly = true;
            this.tbSnomedCTDesc.Size = new System.Drawing.Size(295, 20);
            this.tbSnomedCTDesc.TabIndex = 4;
            this.tbSnomedCTDesc.Tag = "";
            this.toolTip1.SetToolTip(this.tbSnomedCTDesc, "SNOMED retrieval requires an UMLS API Key.");
            this.tbSnomedCTDesc.TextChanged += new System.EventHandler(this.tbSnomedCTDesc_TextChanged);
            // 
            // lblSnomedCTDesc
            // 
            this.lblSnomedCTDesc.Location = new System.Drawing.Point(337, 56);
            this.lblSnomedCTDesc.Name = "lblSnomedCTDesc";
            this.lblSnomedCTDesc.Size = new System.Drawing.Size(129, 18);
            this.lblSnomedCTDesc.TabIndex = 22;
            this.lblSnomedCTDesc.Tag = "2";
            this.lblSnomedCTDesc.Text = "SNOMED CT Description";
            // 
            // lblUMLSKey
            // 
            this.lblUMLSKey.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblUMLSKey.ForeColor = System.Drawing.Color.DarkRed;
            this.lblUMLSKey.Location = new System.Drawing.Point(473, 56);
            this.lblUMLSKey.Name = "lblUMLSKey";
            this.lblUMLSKey.Size = new System.Drawing.Size(132, 18);
            this.lblUMLSKey.TabIndex = 23;
            this.lblUMLSKey.Tag = "2";
            this.lblUMLSKey.Text = "UMLS API Key is required";
            this.toolTip1.SetToolTip(this.lblUMLSKey, "Contact the Clinical Application Coordinator...");
            // 
            // stbImplanter
            // 
            this.stbImplanter.DataBindings.Add(new System.Windows.Forms.Binding("Tag", this.bsDeviceInfo, "ImplantedByIEN", true));
            this.stbImplanter.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "ImplantedByName", true));
            this.stbImplanter.Location = new System.Drawing.Point(18, 48);
            this.stbImplanter.Name = "stbImplanter";
            this.stbImplanter.NullText = "Enter person implanting device";
            this.stbImplanter.Size = new System.Drawing.Size(215, 21);
            this.stbImplanter.TabIndex = 5;
            this.stbImplanter.Visible = false;
            this.stbImplanter.Search += new System.EventHandler<SearchTextBox.SearchBoxEventArgs>(this.stbImplanter_Search);
            this.stbImplanter.TextChanged += new System.EventHandler(this.stbImplanter_TextChanged);
            // 
            // lblImplanter
            // 
            this.lblImplanter.Location = new System.Drawing.Point(19, 72);
            this.lblImplanter.Name = "lblImplanter";
            this.lblImplanter.Size = new System.Drawing.Size(54, 18);
            this.lblImplanter.TabIndex = 34;
            this.lblImplanter.Text = "Implanter";
            this.lblImplanter.Visible = false;
            // 
            // tbGMDNName
            // 
            this.tbGMDNName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbGMDNName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "GMDN_PT_Name", true));
            this.tbGMDNName.Location = new System.Drawing.Point(337, 84);
            this.tbGMDNName.Name = "tbGMDNName";
            this.tbGMDNName.ReadOnly = true;
            this.tbGMDNName.Size = new System.Drawing.Size(295, 20);
            this.tbGMDNName.TabIndex = 8;
            this.tbGMDNName.Tag = "";
            this.tbGMDNName.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblGMDNName
            // 
            this.lblGMDNName.Location = new System.Drawing.Point(338, 106);
            this.lblGMDNName.Name = "lblGMDNName";
            this.lblGMDNName.Size = new System.Drawing.Size(74, 18);
            this.lblGMDNName.TabIndex = 9;
            this.lblGMDNName.Text = "GMDN Name";
            // 
            // tbManufacturer
            // 
            this.tbManufacturer.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbManufacturer.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "Company_Name", true));
            this.tbManufacturer.Location = new System.Drawing.Point(19, 96);
            this.tbManufacturer.Name = "tbManufacturer";
            this.tbManufacturer.ReadOnly = true;
            this.tbManufacturer.Size = new System.Drawing.Size(280, 20);
            this.tbManufacturer.TabIndex = 6;
            this.tbManufacturer.Tag = "";
            this.tbManufacturer.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblManufacturer
            // 
            this.lblManufacturer.Location = new System.Drawing.Point(18, 119);
            this.lblManufacturer.Name = "lblManufacturer";
            this.lblManufacturer.Size = new System.Drawing.Size(126, 18);
            this.lblManufacturer.TabIndex = 7;
            this.lblManufacturer.Text = "Manufacturer/Company";
            // 
            // tbSnomedID
            // 
            this.tbSnomedID.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbSnomedID.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "SNOMED_CT_ID", true));
            this.tbSnomedID.Location = new System.Drawing.Point(634, 106);
            this.tbSnomedID.Name = "tbSnomedID";
            this.tbSnomedID.ReadOnly = true;
            this.tbSnomedID.Size = new System.Drawing.Size(23, 20);
            this.tbSnomedID.TabIndex = 35;
            this.tbSnomedID.Tag = "";
            this.tbSnomedID.Visible = false;
            // 
            // lblSnomedID
            // 
            this.lblSnomedID.Location = new System.Drawing.Point(638, 151);
            this.lblSnomedID.Name = "lblSnomedID";
            this.lblSnomedID.Size = new System.Drawing.Size(67, 18);
            this.lblSnomedID.TabIndex = 36;
            this.lblSnomedID.Text = "SNOMED ID";
            this.lblSnomedID.Visible = false;
            // 
            // tbProduct_BrandName
            // 
            this.tbProduct_BrandName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbProduct_BrandName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "Brand_Name", true));
            this.tbProduct_BrandName.Location = new System.Drawing.Point(406, 130);
            this.tbProduct_BrandName.Name = "tbProduct_BrandName";
            this.tbProduct_BrandName.ReadOnly = true;
            this.tbProduct_BrandName.Size = new System.Drawing.Size(226, 20);
            this.tbProduct_BrandName.TabIndex = 12;
            this.tbProduct_BrandName.Tag = "";
            this.tbProduct_BrandName.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblProduct_BrandName
            // 
            this.lblProduct_BrandName.Location = new System.Drawing.Point(406, 151);
            this.lblProduct_BrandName.Name = "lblProduct_BrandName";
            this.lblProduct_BrandName.Size = new System.Drawing.Size(111, 18);
            this.lblProduct_BrandName.TabIndex = 13;
            this.lblProduct_BrandName.Text = "Product Brand Name";
            // 
            // tbDeviceDesc
            // 
            this.tbDeviceDesc.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbDeviceDesc.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "Device_Description", true));
            this.tbDeviceDesc.Location = new System.Drawing.Point(18, 143);
            this.tbDeviceDesc.Name = "tbDeviceDesc";
            this.tbDeviceDesc.ReadOnly = true;
            this.tbDeviceDesc.Size = new System.Drawing.Size(364, 20);
            this.tbDeviceDesc.TabIndex = 10;
            this.tbDeviceDesc.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblDeviceDesc
            // 
            this.lblDeviceDesc.Location = new System.Drawing.Point(18, 166);
            this.lblDeviceDesc.Name = "lblDeviceDesc";
            this.lblDeviceDesc.Size = new System.Drawing.Size(105, 18);
            this.lblDeviceDesc.TabIndex = 11;
            this.lblDeviceDesc.Text = "Product Description";
            // 
            // tbVersion_Model
            // 
            this.tbVersion_Model.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbVersion_Model.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "Version_Model_Number", true));
            this.tbVersion_Model.Location = new System.Drawing.Point(406, 175);
            this.tbVersion_Model.Name = "tbVersion_Model";
            this.tbVersion_Model.ReadOnly = true;
            this.tbVersion_Model.Size = new System.Drawing.Size(226, 20);
            this.tbVersion_Model.TabIndex = 18;
            this.tbVersion_Model.Tag = "";
            this.tbVersion_Model.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblVersion_Model
            // 
            this.lblVersion_Model.Location = new System.Drawing.Point(406, 196);
            this.lblVersion_Model.Name = "lblVersion_Model";
            this.lblVersion_Model.Size = new System.Drawing.Size(93, 18);
            this.lblVersion_Model.TabIndex = 19;
            this.lblVersion_Model.Text = "Version or Model";
            // 
            // tbSerialNum
            // 
            this.tbSerialNum.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbSerialNum.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "Serial_Number", true));
            this.tbSerialNum.Location = new System.Drawing.Point(18, 195);
            this.tbSerialNum.Name = "tbSerialNum";
            this.tbSerialNum.ReadOnly = true;
            this.tbSerialNum.Size = new System.Drawing.Size(159, 20);
            this.tbSerialNum.TabIndex = 14;
            this.tbSerialNum.Tag = "";
            this.tbSerialNum.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblSerialNum
            // 
            this.lblSerialNum.Location = new System.Drawing.Point(18, 216);
            this.lblSerialNum.Name = "lblSerialNum";
            this.lblSerialNum.Size = new System.Drawing.Size(78, 18);
            this.lblSerialNum.TabIndex = 15;
            this.lblSerialNum.Text = "Serial Number";
            // 
            // tbLot_Batch
            // 
            this.tbLot_Batch.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbLot_Batch.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "Lot_Batch_Number", true));
            this.tbLot_Batch.Location = new System.Drawing.Point(215, 195);
            this.tbLot_Batch.Name = "tbLot_Batch";
            this.tbLot_Batch.ReadOnly = true;
            this.tbLot_Batch.Size = new System.Drawing.Size(142, 20);
            this.tbLot_Batch.TabIndex = 16;
            this.tbLot_Batch.Tag = "";
            this.tbLot_Batch.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblLot_Batch
            // 
            this.lblLot_Batch.Location = new System.Drawing.Point(215, 216);
            this.lblLot_Batch.Name = "lblLot_Batch";
            this.lblLot_Batch.Size = new System.Drawing.Size(98, 18);
            this.lblLot_Batch.TabIndex = 17;
            this.lblLot_Batch.Text = "Lot/Batch Number";
            // 
            // dtpManufDate
            // 
            this.dtpManufDate.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dtpManufDate.CustomFormat = "";
            this.dtpManufDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bsDeviceInfo, "Manufactured_Date", true));
            this.dtpManufDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpManufDate.Location = new System.Drawing.Point(386, 218);
            this.dtpManufDate.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtpManufDate.MinDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            this.dtpManufDate.Name = "dtpManufDate";
            this.dtpManufDate.ReadOnly = true;
            this.dtpManufDate.Size = new System.Drawing.Size(93, 20);
            this.dtpManufDate.TabIndex = 20;
            this.dtpManufDate.TabStop = false;
            this.dtpManufDate.Tag = "";
            this.dtpManufDate.Opening += new System.ComponentModel.CancelEventHandler(this.DatePicker_Opening);
            this.dtpManufDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DatePicker_KeyDown);
            this.dtpManufDate.ValueChanged += new System.EventHandler(this.dtpManufDate_ValueChanged);
            // 
            // lblManufDate
            // 
            this.lblManufDate.Location = new System.Drawing.Point(386, 239);
            this.lblManufDate.Name = "lblManufDate";
            this.lblManufDate.Size = new System.Drawing.Size(96, 18);
            this.lblManufDate.TabIndex = 21;
            this.lblManufDate.Text = "Manufacture Date";
            // 
            // dtpExpirationDate
            // 
            this.dtpExpirationDate.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dtpExpirationDate.CustomFormat = "";
            this.dtpExpirationDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bsDeviceInfo, "Expiration_Date", true));
            this.dtpExpirationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpExpirationDate.Location = new System.Drawing.Point(503, 218);
            this.dtpExpirationDate.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtpExpirationDate.MinDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            this.dtpExpirationDate.Name = "dtpExpirationDate";
            this.dtpExpirationDate.ReadOnly = true;
            this.dtpExpirationDate.Size = new System.Drawing.Size(93, 20);
            this.dtpExpirationDate.TabIndex = 22;
            this.dtpExpirationDate.TabStop = false;
            this.dtpExpirationDate.Tag = "";
            this.dtpExpirationDate.Opening += new System.ComponentModel.CancelEventHandler(this.DatePicker_Opening);
            this.dtpExpirationDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DatePicker_KeyDown);
            this.dtpExpirationDate.ValueChanged += new System.EventHandler(this.dtpExpirationDate_ValueChanged);
            // 
            // lblExpirationDate
            // 
            this.lblExpirationDate.Location = new System.Drawing.Point(503, 239);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Size = new System.Drawing.Size(82, 18);
            this.lblExpirationDate.TabIndex = 23;
            this.lblExpirationDate.Text = "Expiration Date";
            // 
            // tbMRISafety
            // 
            this.tbMRISafety.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbMRISafety.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsDeviceInfo, "MRI_Safety", true));
            this.tbMRISafety.Location = new System.Drawing.Point(18, 246);
            this.tbMRISafety.Name = "tbMRISafety";
            this.tbMRISafety.ReadOnly = true;
            this.tbMRISafety.Size = new System.Drawing.Size(332, 20);
            this.tbMRISafety.TabIndex = 24;
            this.tbMRISafety.TextChanged += new System.EventHandler(this.genericField_TextChanged);
            // 
            // lblMRISafety
            // 
            this.lblMRISafety.Location = new System.Drawing.Point(18, 269);
            this.lblMRISafety.Name = "lblMRISafety";
            this.lblMRISafety.Size = new System.Drawing.Size(122, 18);
            this.lblMRISafety.TabIndex = 25;
            this.lblMRISafety.Text = "MRI Safety Information";
            // 
            // cbLatex
            // 
            this.cbLatex.AutoSize = false;
            this.cbLatex.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bsDeviceInfo, "Contains_Latex", true));
            this.cbLatex.Location = new System.Drawing.Point(386, 260);
            this.cbLatex.Name = "cbLatex";
            this.cbLatex.ReadOnly = true;
            this.cbLatex.Size = new System.Drawing.Size(148, 41);
            this.cbLatex.TabIndex = 26;
            this.cbLatex.Text = "Contains Natural Rubber or Latex when Checked";
            this.cbLatex.TextWrap = true;
            // 
            // cbHCTP
            // 
            this.cbHCTP.DataBindings.Add(new System.Windows.Forms.Binding("IsChecked", this.bsDeviceInfo, "HCT_P_ID", true));
            this.cbHCTP.Location = new System.Drawing.Point(566, 268);
            this.cbHCTP.Name = "cbHCTP";
            this.cbHCTP.ReadOnly = true;
            this.cbHCTP.Size = new System.Drawing.Size(52, 18);
            this.cbHCTP.TabIndex = 27;
            this.cbHCTP.Text = "HCT/P";
            this.toolTip1.SetToolTip(this.cbHCTP, "Indicates device contains human cells, tissues or tissue-based products. ");
            // 
            // lblNoDevices
            // 
            this.lblNoDevices.AutoSize = false;
            this.lblNoDevices.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.lblNoDevices.Location = new System.Drawing.Point(611, 215);
            this.lblNoDevices.Name = "lblNoDevices";
            this.lblNoDevices.Size = new System.Drawing.Size(73, 37);
            this.lblNoDevices.TabIndex = 0;
            this.lblNoDevices.Text = "Click 'Add a Device' to enter details...";
            this.lblNoDevices.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoDevices.Visible = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.lblEntryEdited);
            this.pnlButtons.Controls.Add(this.cbEditForm);
            this.pnlButtons.Controls.Add(this.btnSave);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 681);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(660, 42);
            this.pnlButtons.TabIndex = 24;
            // 
            // lblEntryEdited
            // 
            this.lblEntryEdited.Location = new System.Drawing.Point(18, 12);
            this.lblEntryEdited.Name = "lblEntryEdited";
            this.lblEntryEdited.Size = new System.Drawing.Size(70, 18);
            this.lblEntryEdited.TabIndex = 3;
            this.lblEntryEdited.Text = "Stored entry";
            // 
            // cbEditForm
            // 
            this.cbEditForm.Location = new System.Drawing.Point(110, 12);
            this.cbEditForm.Name = "cbEditForm";
            this.cbEditForm.Size = new System.Drawing.Size(90, 18);
            this.cbEditForm.TabIndex = 2;
            this.cbEditForm.Text = "Edit entry";
            this.cbEditForm.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.cbEditForm_ToggleStateChanged);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(386, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 24);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(522, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PatientImplantViewEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(660, 723);
            this.ControlBox = false;
            this.Controls.Add(this.btnPopEditor);
            this.Controls.Add(this.pnlInactive);
            this.Controls.Add(this.rb1);
            this.Controls.Add(this.lblImplanterOverall);
            this.Controls.Add(this.stbImplanterOverall);
            this.Controls.Add(this.cboBodyLocation);
            this.Controls.Add(this.stbFacility);
            this.Controls.Add(this.tlsDevice);
            this.Controls.Add(this.pvDevices);
            this.Controls.Add(this.pnlDeviceControls);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.popNewCommentEditor);
            this.Controls.Add(this.stbProcedure);
            this.Controls.Add(this.cboProblem);
            this.Controls.Add(this.peImplantDate);
            this.Controls.Add(this.lblDeviceType);
            this.Controls.Add(this.popEditor);
            this.Controls.Add(this.reComments);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.lblProcedure);
            this.Controls.Add(this.lblProblem);
            this.Controls.Add(this.lblFacility);
            this.Controls.Add(this.lblImplatedDate);
            this.Controls.Add(this.lblTopography);
            this.Controls.Add(this.lblImplantDesc);
            this.Controls.Add(this.tbImplantDesc);
            this.Controls.Add(this.cboDeviceType);
            this.Controls.Add(this.cbHistorical);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientImplantViewEdit";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Implantable Device";
            this.Shown += new System.EventHandler(this.PatientImplantViewEdit_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cbHistorical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDeviceType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTopography)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplatedDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProblem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProcedure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popEditor)).EndInit();
            this.popNewCommentEditor.PanelContainer.ResumeLayout(false);
            this.popNewCommentEditor.PanelContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popNewCommentEditor)).EndInit();
            this.popNewCommentEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnEditorDiscard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditorSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNewComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlInactive)).EndInit();
            this.pnlInactive.ResumeLayout(false);
            this.pnlInactive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboInactiveReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpInactiveDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInactive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsImplant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDeviceInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEntryEdited)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peImplantDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbProcedure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDeviceControls)).EndInit();
            this.pnlDeviceControls.ResumeLayout(false);
            this.pnlDeviceControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblProductID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSnomedCTDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSnomedCTDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNLMSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProductID)).EndInit();
            this.tbProductID.ResumeLayout(false);
            this.tbProductID.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pvDevices)).EndInit();
            this.tlsDevice.ResumeLayout(false);
            this.tlsDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplantDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbImplantDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplanter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbImplanter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLatex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMRISafety)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMRISafety)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHCTP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblManufDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExpirationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpExpirationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpManufDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSnomedID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSnomedID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSerialNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVersion_Model)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProduct_BrandName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLot_Batch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblManufacturer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVersion_Model)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLot_Batch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProduct_BrandName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacturer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUMLSKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDeviceType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboProblem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEditForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsBodyLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBarcode1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDeviceDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDeviceDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNoDevices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblViewUDI_DI_Buttons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbGMDNName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblGMDNName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblImplanterOverall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbImplanterOverall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPopEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
