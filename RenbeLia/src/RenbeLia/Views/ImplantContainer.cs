/*
 * A COM-visible host form embeds a PatientImplants form that fills its client area, points it at
 * the current patient and keeps it in step with the session. REFRESH events reload the implant
 * grid unless the user is editing. Pending reports unsaved entry, Committed reloads the patient,
 * and disposing releases the VC session objects.
 */
using MSC.VC.ActiveForms;
using MSC.VC.Common;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RenbeLia.Views {

    [Guid("39ECF69F-2454-422D-975E-47299DFA5F6C")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [ProgIdAttribute("RenbeLia.DevicesForm")]
    [ComVisibleAttribute(true)]
    public class ImplantContainer : TvcBaseForm, CIA_CSS.ICSS_SessionEvents, CSS_Patient.ICSS_PatientEvents {
        private PatientImplants pd;
        private Container components = null;

        public ImplantContainer() {
            InitializeComponent();
            HelpFile = "RenbeLia.chm";
            // Any failure while building or wiring the child is shown in a message box and not
            // rethrown, so the constructor still completes.
            try {
                // TopLevel must be false before Controls.Add, because WinForms rejects a top-level
                // form as a child control.
                pd = new PatientImplants {
                    TopLevel = false //Turn off TopLevel, needed for docking
                };
                Controls.Add(pd);
                pd.FormBorderStyle = FormBorderStyle.None;
                pd.Dock = DockStyle.Fill;
                pd.setPatient(VCInit.VCPatient().Handle);
                pd.Show();
                // Subscribing last means REFRESH callbacks arrive only once pd has been set up.
                VCInit.VCSession().EventSubscribe("REFRESH", this);
            }
            catch (Exception e) {
                MessageBox.Show("Implantable Device form constructor exception: " + e.Message,
                    "Unexpected Exception", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void RPCCallback(int Handle, string Data) {
        }
        public void RPCCallbackError(int Handle, int ErrorCode, string ErrorText) {
        }
        public void EventCallback(string EventType, string EventStub) {
            // Refresh is skipped while pd reports editing, so the grid stays as the user has it.
            if (EventType == "REFRESH" && !pd.isEditing()) {
                pd.PopulateImplantGrid(true);
            }
        }
        public string Pending(bool Silent) {
            return pd.isEditing() ? "Implantable Devices is in data entry mode" : "";
        }
        public void Committed() {
            pd.setPatient(VCInit.VCPatient().Handle);
        }
        public void Canceled() {
            return;
        }
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // VCInit's objects are released after the components on every Dispose call, whether or
            // not disposing is true.
            MSC.VC.Common.VCInit.ReleaseAll();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            SuspendLayout();
            // 
            // DeviceContainer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ControlLight;
            Name = "DeviceContainer";
            Size = new System.Drawing.Size(800, 450);
            ResumeLayout(false);
        }
    }
}
