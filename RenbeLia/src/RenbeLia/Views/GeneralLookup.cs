/*
 * Look-up dialogs. LookupDialog is the shared layout: a prompt, a search box with a Search button
 * (Enter searches too), the matches, and OK/Cancel; OK closes only with a match selected.
 * GeneralLookup searches a file through BEHOIMP LOOKUP with a caret spec "file^text^...^fields"
 * (piece 2 is replaced by the typed text) and, on OK, hands back the chosen IEN^Name^Desc entry
 * through its ref argument; it shows itself from the constructor like ProcedureLookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MSC.VC.Common;
using RenbeLia.Models;

namespace RenbeLia.Views
{
    public abstract class LookupDialog : Form
    {
        protected TextBox tbSearch = new TextBox { Dock = DockStyle.Top };
        protected ListBox lstResults = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        protected Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Enabled = false };
        private Label lblPrompt = new Label { Dock = DockStyle.Top, Height = 18 };

        protected LookupDialog(string caption, string prompt)
        {
            Text = caption;
            lblPrompt.Text = prompt;
            Button btnSearch = new Button { Text = "Search", Dock = DockStyle.Top };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            pnlButtons.Controls.AddRange(new Control[] { btnOk, btnCancel });
            Controls.AddRange(new Control[] { lstResults, btnSearch, tbSearch, lblPrompt, pnlButtons });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Size = new System.Drawing.Size(360, 320);
            btnSearch.Click += (s, e) => RunSearch();
            lstResults.SelectedIndexChanged += (s, e) => btnOk.Enabled = lstResults.SelectedIndex > -1;
            lstResults.DoubleClick += (s, e) => { if (btnOk.Enabled) DialogResult = DialogResult.OK; };
        }

        /// <summary>
        /// Enter in the search box searches; elsewhere it presses OK (the accept button).
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && tbSearch.Focused)
            {
                RunSearch();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Lines of the look-up RPC for the typed text.
        /// </summary>
        protected abstract ArrayList Find(string text);

        protected abstract object ToItem(string line);

        public void RunSearch()
        {
            lstResults.Items.Clear();
            object[] items = Find(tbSearch.Text).Cast<string>().Select(ToItem).ToArray();
            // Set before the items are added, so the list shows their text.
            if (items.Length > 0)
                lstResults.DisplayMember = items[0] is DTSSNOMEDItem ? "EasyText" : "Name";
            lstResults.Items.AddRange(items);
            if (items.Length == 0)
                lstResults.Items.Add("No matches found.");
            btnOk.Enabled = false;
        }

        /// <summary>
        /// The chosen match after OK, or null.
        /// </summary>
        protected object Choose(string text)
        {
            tbSearch.Text = text;
            if (text.Length > 0)
                RunSearch();
            return ShowDialog() == DialogResult.OK ? lstResults.SelectedItem : null;
        }
    }

    public class GeneralLookup : LookupDialog
    {
        private string spec;

        public GeneralLookup(string input, ref GeneralLookupItem giReturned, string dlgCaption, string prompt, bool validateExit = false)
            : base(dlgCaption, prompt)
        {
            spec = input;
            GeneralLookupItem chosen = Choose(input.Piece(MFunctions.U, 2)) as GeneralLookupItem;
            if (chosen != null)
                giReturned = chosen;
        }

        protected override ArrayList Find(string text)
        {
            string param = spec;
            MFunctions.SetPiece(ref param, MFunctions.U, text, 2, 2);
            ArrayList lines = new ArrayList();
            VCInit.CallRPCList("BEHOIMP LOOKUP", lines, param);
            return lines;
        }

        protected override object ToItem(string line) => GeneralLookupItem.GetItem(line);
    }
}
