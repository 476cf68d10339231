// Stand-in for Telerik's RadPageView (tabs): a WinForms TabControl whose pages are
// RadPageViewPage tab pages, with the page collection, selected page and removal event the forms use.
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    [Flags]
    public enum StripViewButtons
    {
        None = 0,
        LeftScroll = 1,
        RightScroll = 2,
        Close = 4,
        ItemList = 8,
        Scroll = LeftScroll | RightScroll,
        All = Scroll | Close | ItemList
    }

    public class RadPageViewPage : TabPage
    {
        public RadPageViewPage() { }

        public RadPageViewPage(string text) : base(text) { }
    }

    public class RadPageViewEventArgs : EventArgs
    {
        public RadPageViewEventArgs(RadPageViewPage page) { Page = page; }

        public RadPageViewPage Page { get; private set; }
    }

    public class RadPageViewElement : RadElement
    {
    }

    public class RadPageViewStripElement : RadPageViewElement
    {
        /// <summary>Which strip buttons show; the tab strip has none of its own, so it is kept.</summary>
        public StripViewButtons StripButtons { get; set; }
    }

    /// <summary>The pages of a RadPageView, in tab order.</summary>
    public class RadPageViewPageCollection : IEnumerable<RadPageViewPage>
    {
        private readonly RadPageView owner;

        internal RadPageViewPageCollection(RadPageView owner) { this.owner = owner; }

        public int Count { get { return owner.TabPages.Count; } }

        public RadPageViewPage this[int index] { get { return (RadPageViewPage)owner.TabPages[index]; } }

        public void Add(RadPageViewPage page)
        {
            owner.TabPages.Add(page);
            owner.RaisePageAdded(page);
        }

        public int IndexOf(RadPageViewPage page)
        {
            return page == null ? -1 : owner.TabPages.IndexOf(page);
        }

        public bool Contains(RadPageViewPage page) { return IndexOf(page) >= 0; }

        public void Remove(RadPageViewPage page)
        {
            int index = IndexOf(page);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        public void RemoveAt(int index)
        {
            RadPageViewPage page = this[index];
            owner.TabPages.RemoveAt(index);
            owner.RaisePageRemoved(page);
        }

        public void Clear()
        {
            while (Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }

        public IEnumerator<RadPageViewPage> GetEnumerator()
        {
            List<RadPageViewPage> pages = new List<RadPageViewPage>();
            foreach (TabPage page in owner.TabPages)
            {
                pages.Add((RadPageViewPage)page);
            }
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RadPageView : TabControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly RadPageViewPageCollection pages;
        private readonly RadPageViewStripElement viewElement = new RadPageViewStripElement();
        private RadPageViewPage lastSelected;

        public RadPageView()
        {
            pages = new RadPageViewPageCollection(this);
        }

        public event EventHandler SelectedPageChanged;

        public event EventHandler<RadPageViewEventArgs> PageAdded;

        public event EventHandler<RadPageViewEventArgs> PageRemoved;

        public RadPageViewPageCollection Pages { get { return pages; } }

        public RadPageViewStripElement ViewElement { get { return viewElement; } }

        public RadPageViewPage SelectedPage
        {
            get { return SelectedTab as RadPageViewPage; }
            set { SelectedTab = value; NotifySelection(); }
        }

        internal void RaisePageAdded(RadPageViewPage page)
        {
            PageAdded?.Invoke(this, new RadPageViewEventArgs(page));
            NotifySelection();
        }

        internal void RaisePageRemoved(RadPageViewPage page)
        {
            PageRemoved?.Invoke(this, new RadPageViewEventArgs(page));
            NotifySelection();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            NotifySelection();
        }

        /// <summary>Raises SelectedPageChanged once for each change of the selected page.</summary>
        private void NotifySelection()
        {
            RadPageViewPage current = SelectedPage;
            if (current != lastSelected)
            {
                lastSelected = current;
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
