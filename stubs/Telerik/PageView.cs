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
        Close = 1
    }

    public class RadPageViewPage : TabPage
    {
        public RadPageViewPage() { }

        public RadPageViewPage(string text) : base(text) { }
    }

    /// <summary>
    /// Carries no page here, unlike Telerik's event data, which names the page that was added or
    /// removed.
    /// </summary>
    public class RadPageViewEventArgs : EventArgs
    {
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
            owner.RaisePageAdded();
        }

        public int IndexOf(RadPageViewPage page)
        {
            return page == null ? -1 : owner.TabPages.IndexOf(page);
        }

        public void RemoveAt(int index)
        {
            owner.TabPages.RemoveAt(index);
            owner.RaisePageRemoved();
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

        internal void RaisePageAdded()
        {
            // Raised only for pages added through Pages.Add; a page put straight into the
            // inherited TabPages raises neither PageAdded nor PageRemoved, unlike Telerik's
            // control, where every page goes through its Pages collection.
            PageAdded?.Invoke(this, new RadPageViewEventArgs());
            NotifySelection();
        }

        internal void RaisePageRemoved()
        {
            PageRemoved?.Invoke(this, new RadPageViewEventArgs());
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
