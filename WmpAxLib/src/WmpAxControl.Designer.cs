namespace WmpAxLib
{
    partial class WmpAxControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WmpAxControl));
            this.axWindowsMediaPlayerControl = new AxWMPLib.AxWindowsMediaPlayer();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayerControl)).BeginInit();
            this.SuspendLayout();
            // 
            // axWindowsMediaPlayerControl
            // 
            this.axWindowsMediaPlayerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWindowsMediaPlayerControl.Enabled = true;
            this.axWindowsMediaPlayerControl.Location = new System.Drawing.Point(0, 0);
            this.axWindowsMediaPlayerControl.Name = "axWindowsMediaPlayerControl";
            this.axWindowsMediaPlayerControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayerControl.OcxState")));
            this.axWindowsMediaPlayerControl.Size = new System.Drawing.Size(150, 150);
            this.axWindowsMediaPlayerControl.TabIndex = 0;
            // 
            // WmpAxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axWindowsMediaPlayerControl);
            this.Name = "WmpAxControl";
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayerControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayerControl;
    }
}
