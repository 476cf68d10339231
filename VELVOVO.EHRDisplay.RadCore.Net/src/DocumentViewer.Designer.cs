namespace VELVOVO.EHRDisplay.RadCore.Net
{
    partial class DocumentViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentViewer));
            this.axDocumentViewer = new AxRadCoreLib.AxDocumentViewer();
            ((System.ComponentModel.ISupportInitialize)(this.axDocumentViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // axDocumentViewer
            // 
            this.axDocumentViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axDocumentViewer.Enabled = true;
            this.axDocumentViewer.Location = new System.Drawing.Point(0, 0);
            this.axDocumentViewer.Name = "axDocumentViewer";
            this.axDocumentViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axDocumentViewer.OcxState")));
            this.axDocumentViewer.Size = new System.Drawing.Size(651, 563);
            this.axDocumentViewer.TabIndex = 0;
            // 
            // DocumentViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axDocumentViewer);
            this.Name = "DocumentViewer";
            this.Size = new System.Drawing.Size(651, 563);
            ((System.ComponentModel.ISupportInitialize)(this.axDocumentViewer)).EndInit();
            this.ResumeLayout(false);
        }

        private AxRadCoreLib.AxDocumentViewer axDocumentViewer;
    }
}
