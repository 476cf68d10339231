/*
 * A text box with a search button: the button, or Enter in the box, raises Search, also when
 * the box is read-only (the forms fill read-only boxes from look-up dialogs).
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace RenbeLia
{
    public class SearchTextBox : RadTextBox
    {
        public class SearchBoxEventArgs : EventArgs
        {
        }

        public event EventHandler<SearchBoxEventArgs> Search;

        public SearchTextBox()
        {
            Button btnSearch = new Button { Text = "...", Dock = DockStyle.Right, Width = 22, TabStop = false };
            btnSearch.Click += (s, e) => OnSearch();
            Controls.Add(btnSearch);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
                OnSearch();
        }

        public void OnSearch()
        {
            Search?.Invoke(this, new SearchBoxEventArgs());
        }
    }
}
