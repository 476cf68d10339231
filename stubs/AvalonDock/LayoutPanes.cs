/*
 * Stand-in for AvalonDock's layout panes: the tabbed side pane of anchorables and the tabbed main
 * pane of documents that the DockingManager stand-in shows. Each tab is a plain TabItem.
 */
using System.Windows.Controls;

namespace AvalonDock.Layout
{
    public class LayoutAnchorablePane : TabControl
    {
    }

    public class LayoutDocumentPane : TabControl
    {
    }
}
