/*
 * A check box hosted on a tool strip: isChecked holds its state, Readonly stops the user changing
 * it, and ToggleStateChanged fires on every change.
 */
using System;
using System.Windows.Forms;

namespace RenbeLia
{
    public class ToolStripCheckBox : ToolStripControlHost
    {
        public event EventHandler ToggleStateChanged;

        public ToolStripCheckBox() : base(new CheckBox { BackColor = System.Drawing.Color.Transparent })
        {
            checkBoxControl.CheckedChanged += (s, e) => ToggleStateChanged?.Invoke(this, e);
        }

        public CheckBox checkBoxControl => (CheckBox)Control;

        public bool isChecked
        {
            get => checkBoxControl.Checked;
            set => checkBoxControl.Checked = value;
        }

        public bool Readonly
        {
            get => checkBoxControl.AutoCheck == false;
            set => checkBoxControl.AutoCheck = !value;
        }
    }
}
