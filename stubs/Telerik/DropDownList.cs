// Stand-in for Telerik's RadDropDownList and its list items and position events: a WinForms
// ComboBox that lists its DataSource (or its own items) by DisplayMember and ValueMember, hands
// out the selected item's bound object, and raises the changing/changed position events.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
    }

    public class PositionChangingCancelEventArgs : CancelEventArgs
    {
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public delegate void PositionChangingEventHandler(object sender, PositionChangingCancelEventArgs e);
}

namespace Telerik.WinControls.UI
{
    /// <summary>One entry of a drop-down list: the object it was bound to (or the item itself).</summary>
    public class RadListDataItem
    {
        public RadListDataItem(object dataBoundItem) { DataBoundItem = dataBoundItem; }

        public object DataBoundItem { get; private set; }
    }

    public class RadDropDownListElement : RadElement
    {
        private readonly ComboBox owner;

        public RadDropDownListElement(ComboBox owner) { this.owner = owner; }

        /// <summary>Index of the first item whose text starts with the given text, or -1.</summary>
        public int FindString(string text)
        {
            return string.IsNullOrEmpty(text) ? -1 : owner.FindString(text);
        }
    }

    public class RadPopupClosingEventArgs : CancelEventArgs
    {
    }

    public delegate void RadPopupClosingEventHandler(object sender, RadPopupClosingEventArgs args);

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly RadDropDownListElement element;
        private SortStyle sortStyle = SortStyle.None;
        private int lastIndex = -1;
        private bool settingIndex;

        public RadDropDownList()
        {
            element = new RadDropDownListElement(this);
            base.DropDownStyle = ComboBoxStyle.DropDown;
            AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;

        public event PositionChangingEventHandler SelectedIndexChanging;

        public event RadPopupClosingEventHandler PopupClosing;

        public RadDropDownListElement DropDownListElement { get { return element; } }

        /// <summary>Prompt for an empty selection; kept for the forms that set and read it.</summary>
        public string NullText { get; set; }

        public bool EnableAlternatingItemColor { get; set; }

        public new RadDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        /// <summary>Ascending or descending sorts the list's own items; a bound list keeps its order.</summary>
        public SortStyle SortStyle
        {
            get { return sortStyle; }
            set
            {
                sortStyle = value;
                if (DataSource == null)
                {
                    Sorted = value != SortStyle.None;
                }
            }
        }

        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                if (value == base.SelectedIndex)
                {
                    return;
                }
                PositionChangingCancelEventArgs args = new PositionChangingCancelEventArgs();
                SelectedIndexChanging?.Invoke(this, args);
                if (args.Cancel)
                {
                    return;
                }
                settingIndex = true;
                try
                {
                    base.SelectedIndex = value;
                    if (value == -1 && base.SelectedIndex != -1)
                    {
                        base.SelectedIndex = -1;   // a bound ComboBox may need a second reset
                    }
                }
                finally
                {
                    settingIndex = false;
                }
            }
        }

        /// <summary>The selected entry, with the bound object (or the item itself) as DataBoundItem.</summary>
        public new RadListDataItem SelectedItem
        {
            get
            {
                int index = base.SelectedIndex;
                return index < 0 || index >= Items.Count ? null : new RadListDataItem(Items[index]);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            int index = base.SelectedIndex;
            if (!settingIndex && index != lastIndex && SelectedIndexChanging != null)
            {
                // A choice made in the list is offered to the changing handlers afterwards and
                // undone when they cancel it.
                PositionChangingCancelEventArgs args = new PositionChangingCancelEventArgs();
                SelectedIndexChanging(this, args);
                if (args.Cancel)
                {
                    settingIndex = true;
                    try { base.SelectedIndex = lastIndex; }
                    finally { settingIndex = false; }
                    return;
                }
            }
            lastIndex = index;
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs());
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            PopupClosing?.Invoke(this, new RadPopupClosingEventArgs());
            base.OnDropDownClosed(e);
        }
    }
}
