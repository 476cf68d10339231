/*
 * Stand-in for AvalonDock's layout panes: the tabbed side pane of anchorables and the tabbed main
 * pane of documents that the DockingManager stand-in shows. Each tab is a plain TabItem whose
 * content is one view for its item, made when the tab is made and dropped with it, so switching
 * tabs shows the same view again.
 */
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock.Layout
{
    public class LayoutPane : TabControl
    {
        internal DataTemplateSelector ViewTemplateSelector { get; set; }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ((TabItem)element).Content = new ContentPresenter() { Content = item, ContentTemplateSelector = ViewTemplateSelector };
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            ((TabItem)element).Content = null;
            base.ClearContainerForItemOverride(element, item);
        }
    }

    public class LayoutAnchorablePane : LayoutPane
    {
    }

    public class LayoutDocumentPane : LayoutPane
    {
    }
}
