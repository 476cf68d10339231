/*
 * Popup content of the implant-date editor: a box for an imprecise date ("2019", "03/2019" or a
 * full date) and a calendar whose picked day fills the box. OK turns the text into impValue and
 * closes the popup; Cancel, or closing without OK, leaves impValue at IMPDate.MinValue.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace RenbeLia
{
    public class ImpreciseDateContainer : RadPopupContainer
    {
        /// <summary>
        /// The popup editor hosting this container; set by the form.
        /// </summary>
        public RadPopupEditor parent;
        public RadCalendar calImpreciseDate;
        public TextBox tbValue;
        public IMPDate impValue = IMPDate.MinValue;

        public ImpreciseDateContainer()
        {
            tbValue = new TextBox { Dock = DockStyle.Top };
            calImpreciseDate = new RadCalendar { Dock = DockStyle.Fill };
            calImpreciseDate.SelectionChanged += (s, e) => tbValue.Text = new IMPDate(calImpreciseDate.SelectedDate.Year, calImpreciseDate.SelectedDate.Month, calImpreciseDate.SelectedDate.Day).Display;
            Button btnOk = new Button { Text = "OK", Dock = DockStyle.Right };
            Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Right };
            btnOk.Click += (s, e) => Close(IMPDate.ToIMPDate(tbValue.Text));
            btnCancel.Click += (s, e) => Close(IMPDate.MinValue);
            tbValue.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Close(IMPDate.ToIMPDate(tbValue.Text)); };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 26 };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            PanelContainer.Controls.AddRange(new Control[] { calImpreciseDate, tbValue, pnlButtons });
            Size = new System.Drawing.Size(230, 250);
            VisibleChanged += (s, e) => { if (Visible) impValue = IMPDate.MinValue; };
        }

        private void Close(IMPDate value)
        {
            impValue = value;
            parent?.PopupEditorElement.ClosePopup();
        }
    }
}
