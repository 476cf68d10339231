/*
 * Shows every string property of an NLMDeviceSummary as a read-only Property/Value row, sorted by
 * the property column, so the user can accept (DialogResult.OK) or cancel (DialogResult.Cancel)
 * the device. On Load, findInfo fills the grid through PopulateProperties, which reads the summary
 * by reflection via PropertiesOfType and GetDisplayName, and then selects the first row.
 */
using RenbeLia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RenbeLia.Views {

    /// <summary>
    /// A dialog that lets the user accept or cancel a device summary. The caller passes the summary
    /// to the constructor, shows the form, then reads DialogResult, which the Accept or Cancel
    /// button sets when clicked. The grid is created at construction but filled only when Load
    /// fires, so the summary must be set before the form is shown. The grid is read-only, allows no
    /// added or deleted rows, and offers a search row at the top.
    /// </summary>
    public class DeviceConfirmation : Form {
        private Container components = null;
        private GroupBox gbDeviceSummary;
        private Panel pnlButtons;
        private Button btnCancel;
        private Button button1;
        private Panel pnlConfirmLabel;
        private Label lblConfirmPrompt;
        private BindingSource NLMDeviceSummaryBindingSource;
        private Telerik.WinControls.UI.RadGridView grdProperties;
        /// <summary>
        /// The constructor replaces this with its argument. PropertiesOfType calls GetType on it,
        /// so a null summary fails when the form loads.
        /// </summary>
        readonly NLMDeviceSummary summary = new NLMDeviceSummary();

        /// <summary>
        /// InitializeComponent runs first so that the grid exists; the summary is only stored here
        /// and is not read until Load.
        /// </summary>
        public DeviceConfirmation(NLMDeviceSummary ds) {
            InitializeComponent();
            summary = ds;
        }

        private void DeviceConfirmation_Load(object sender, EventArgs e) {
            findInfo();
        }

        private void findInfo() {
            PopulateProperties();
            // The guard keeps Rows[0] from throwing when the summary has no string properties.
            if (grdProperties.Rows.Count > 0) {
                grdProperties.CurrentRow = grdProperties.Rows[0];
            }
        }

        private void PgrdDevSummary_EditorInitialized_1(object sender, Telerik.WinControls.UI.PropertyGridItemEditorInitializedEventArgs e) {
            var editor = e.Editor as Telerik.WinControls.UI.PropertyGridTextBoxEditor;
            if (editor != null) editor.Multiline = true;
        }

        /// <summary>
        /// Keeps only properties whose declared type is exactly T. With T = string, an int or
        /// DateTime property is skipped. Each kept value is read by reflection and paired with its
        /// display label.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, T>> PropertiesOfType<T>(object obj) {
            return from p in obj.GetType().GetProperties()
                   where p.PropertyType == typeof(T)
                   let m = GetDisplayName(p)
                   select new KeyValuePair<string, T>(m, (T)p.GetValue(obj, null));
        }

        private void PopulateProperties() {
            // Rows are added in the order GetProperties returns them. The sort descriptor on
            // column1, set in InitializeComponent, decides the order in which they are shown.
            foreach (var item in PropertiesOfType<string>(summary)) {
                var display = item.Key;
                var value = item.Value;
                // The array maps by position onto column1 (Property) and column2 (Value).
                grdProperties.Rows.Add(new object[] { display, value });
            }
        }

        static string GetDisplayName(PropertyInfo p) {
            // Single needs exactly one DisplayNameAttribute, so a string property with none, or
            // with several, throws here.
            var attr = p.GetCustomAttributes(typeof(DisplayNameAttribute), true).Cast<DisplayNameAttribute>().Single();
            // An empty display name falls back to the property name.
            return (attr.DisplayName == "" ? p.Name : attr.DisplayName);
        }

        /// <summary>
        /// components owns the BindingSource created in InitializeComponent, so disposing it here
        /// releases that as well.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are configured and resumed at the end. The Load
        /// handler wired here is what calls findInfo.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.gbDeviceSummary = new System.Windows.Forms.GroupBox();
            this.grdProperties = new Telerik.WinControls.UI.RadGridView();
            this.NLMDeviceSummaryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.pnlConfirmLabel = new System.Windows.Forms.Panel();
            this.lblConfirmPrompt = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.gbDeviceSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProperties.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NLMDeviceSummaryBindingSource)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.pnlConfirmLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDeviceSummary
            // 
            this.gbDeviceSummary.Controls.Add(this.grdProperties);
            this.gbDeviceSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDeviceSummary.ForeColor = System.Drawing.Color.Firebrick;
            this.gbDeviceSummary.Location = new System.Drawing.Point(0, 0);
            this.gbDeviceSummary.Name = "gbDeviceSummary";
            this.gbDeviceSummary.Size = new System.Drawing.Size(423, 309);
            this.gbDeviceSummary.TabIndex = 0;
            this.gbDeviceSummary.TabStop = false;
            this.gbDeviceSummary.Text = "The following information was returned from NLM for the passed Device Id:";
            // 
            // grdProperties
            // 
            this.grdProperties.AutoSizeRows = true;
            this.grdProperties.BackColor = System.Drawing.SystemColors.Control;
            this.grdProperties.Cursor = System.Windows.Forms.Cursors.Default;
            this.grdProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProperties.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.grdProperties.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdProperties.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grdProperties.Location = new System.Drawing.Point(3, 16);
            this.grdProperties.MasterTemplate.AllowAddNewRow = false;
            this.grdProperties.MasterTemplate.AllowColumnReorder = false;
            this.grdProperties.MasterTemplate.AllowDeleteRow = false;
            this.grdProperties.MasterTemplate.AllowEditRow = false;
            this.grdProperties.MasterTemplate.AllowRowHeaderContextMenu = false;
            this.grdProperties.MasterTemplate.AllowSearchRow = true;
            this.grdProperties.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.HeaderText = "Property";
            gridViewTextBoxColumn1.MinWidth = 100;
            gridViewTextBoxColumn1.Name = "column1";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.SortOrder = Telerik.WinControls.UI.RadSortOrder.None;
            gridViewTextBoxColumn1.Width = 121;
            gridViewTextBoxColumn1.WrapText = true;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.HeaderText = "Value";
            gridViewTextBoxColumn2.Multiline = true;
            gridViewTextBoxColumn2.Name = "column2";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 296;
            gridViewTextBoxColumn2.WrapText = true;
            this.grdProperties.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grdProperties.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grdProperties.MasterTemplate.SearchRowPosition = Telerik.WinControls.UI.SystemRowPosition.Top;
            this.grdProperties.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor1.PropertyName = "column1";
            this.grdProperties.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
            this.grdProperties.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.grdProperties.Name = "grdProperties";
            this.grdProperties.ReadOnly = true;
            this.grdProperties.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grdProperties.ShowGroupPanel = false;
            this.grdProperties.Size = new System.Drawing.Size(417, 290);
            this.grdProperties.TabIndex = 2;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.pnlConfirmLabel);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.button1);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 301);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(423, 53);
            this.pnlButtons.TabIndex = 1;
            // 
            // pnlConfirmLabel
            // 
            this.pnlConfirmLabel.Controls.Add(this.lblConfirmPrompt);
            this.pnlConfirmLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlConfirmLabel.Location = new System.Drawing.Point(0, 0);
            this.pnlConfirmLabel.Name = "pnlConfirmLabel";
            this.pnlConfirmLabel.Size = new System.Drawing.Size(200, 53);
            this.pnlConfirmLabel.TabIndex = 2;
            // 
            // lblConfirmPrompt
            // 
            this.lblConfirmPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblConfirmPrompt.Location = new System.Drawing.Point(0, 0);
            this.lblConfirmPrompt.Name = "lblConfirmPrompt";
            this.lblConfirmPrompt.Size = new System.Drawing.Size(200, 53);
            this.lblConfirmPrompt.TabIndex = 0;
            this.lblConfirmPrompt.Text = "Is this the correct device?";
            this.lblConfirmPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(324, 17);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(226, 17);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Accept";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // DeviceConfirmation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 354);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.gbDeviceSummary);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(439, 392);
            this.Name = "DeviceConfirmation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Confirmation";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DeviceConfirmation_Load);
            this.gbDeviceSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdProperties.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NLMDeviceSummaryBindingSource)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlConfirmLabel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
