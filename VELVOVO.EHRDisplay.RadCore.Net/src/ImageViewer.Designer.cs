namespace VELVOVO.EHRDisplay.RadCore.Net
{
    partial class ImageViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewer));
            this.axImageViewer = new AxRadCoreLib.AxImageViewer();
            ((System.ComponentModel.ISupportInitialize)(this.axImageViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // axImageViewer
            // 
            this.axImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axImageViewer.Enabled = true;
            this.axImageViewer.Location = new System.Drawing.Point(0, 0);
            this.axImageViewer.Name = "axImageViewer";
            this.axImageViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImageViewer.OcxState")));
            this.axImageViewer.Size = new System.Drawing.Size(592, 362);
            this.axImageViewer.TabIndex = 0;
            // 
            // ImageViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axImageViewer);
            this.Name = "ImageViewer";
            this.Size = new System.Drawing.Size(592, 362);
            this.Load += new System.EventHandler(this.ImageViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axImageViewer)).EndInit();
            this.ResumeLayout(false);
        }

        private AxRadCoreLib.AxImageViewer axImageViewer;
    }
}
