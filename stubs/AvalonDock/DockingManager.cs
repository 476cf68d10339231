/*
 * Stand-in for AvalonDock's DockingManager (the docking library is not served here). A plain WPF
 * grid: anchorables in a tabbed side pane, documents in a tabbed main pane, a splitter between
 * them. Each item's view (one per item, kept while its tab is) gets its template from
 * LayoutItemTemplateSelector and its tab gets its style from LayoutItemContainerStyleSelector.
 * ActiveContent follows the tab the user picks in either pane, and setting it selects that item in
 * the pane that holds it.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using AvalonDock.Layout;

namespace AvalonDock
{
    /// <summary>
    /// Unlike AvalonDock's DockingManager, which is a Control with its panes, floating windows and
    /// auto-hide areas set up by its Layout property, this stub is a Grid with one fixed anchorable
    /// pane, a splitter and one document pane, and it offers none of those features.
    /// </summary>
    public class DockingManager : Grid
    {
        private readonly LayoutAnchorablePane _anchorablePane = new LayoutAnchorablePane();
        private readonly LayoutDocumentPane _documentPane = new LayoutDocumentPane();

        public static readonly DependencyProperty DocumentsSourceProperty = DependencyProperty.Register("DocumentsSource",
            typeof(IEnumerable), typeof(DockingManager), new PropertyMetadata(null, (d, e) => ((DockingManager)d)._documentPane.ItemsSource = (IEnumerable)e.NewValue));

        public static readonly DependencyProperty AnchorablesSourceProperty = DependencyProperty.Register("AnchorablesSource",
            typeof(IEnumerable), typeof(DockingManager), new PropertyMetadata(null, (d, e) => ((DockingManager)d)._anchorablePane.ItemsSource = (IEnumerable)e.NewValue));

        public static readonly DependencyProperty ActiveContentProperty = DependencyProperty.Register("ActiveContent",
            typeof(object), typeof(DockingManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DockingManager)d).OnActiveContentChanged(e.NewValue)));

        public static readonly DependencyProperty LayoutItemTemplateSelectorProperty = DependencyProperty.Register("LayoutItemTemplateSelector",
            typeof(DataTemplateSelector), typeof(DockingManager), new PropertyMetadata(null, (d, e) => ((DockingManager)d).SetViewTemplateSelector((DataTemplateSelector)e.NewValue)));

        /// <summary>
        /// Here the selected style goes onto each pane's TabItem containers, whereas AvalonDock
        /// applies it to the layout item it wraps around each document or anchorable.
        /// </summary>
        public static readonly DependencyProperty LayoutItemContainerStyleSelectorProperty = DependencyProperty.Register("LayoutItemContainerStyleSelector",
            typeof(StyleSelector), typeof(DockingManager), new PropertyMetadata(null, (d, e) => ((DockingManager)d).SetPanes(ItemsControl.ItemContainerStyleSelectorProperty, e.NewValue)));

        public IEnumerable DocumentsSource
        {
            get { return (IEnumerable)GetValue(DocumentsSourceProperty); }
            set { SetValue(DocumentsSourceProperty, value); }
        }

        public IEnumerable AnchorablesSource
        {
            get { return (IEnumerable)GetValue(AnchorablesSourceProperty); }
            set { SetValue(AnchorablesSourceProperty, value); }
        }

        public object ActiveContent
        {
            get { return GetValue(ActiveContentProperty); }
            set { SetValue(ActiveContentProperty, value); }
        }

        public DataTemplateSelector LayoutItemTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(LayoutItemTemplateSelectorProperty); }
            set { SetValue(LayoutItemTemplateSelectorProperty, value); }
        }

        public StyleSelector LayoutItemContainerStyleSelector
        {
            get { return (StyleSelector)GetValue(LayoutItemContainerStyleSelectorProperty); }
            set { SetValue(LayoutItemContainerStyleSelectorProperty, value); }
        }

        public DockingManager()
        {
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(240) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            var splitter = new GridSplitter() { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch };
            SetColumn(splitter, 1);
            SetColumn(_documentPane, 2);
            Children.Add(_anchorablePane);
            Children.Add(splitter);
            Children.Add(_documentPane);

            _anchorablePane.SelectionChanged += Pane_SelectionChanged;
            _documentPane.SelectionChanged += Pane_SelectionChanged;
        }

        private void SetPanes(DependencyProperty property, object value)
        {
            _anchorablePane.SetValue(property, value);
            _documentPane.SetValue(property, value);
        }

        private void SetViewTemplateSelector(DataTemplateSelector selector)
        {
            _anchorablePane.ViewTemplateSelector = selector;
            _documentPane.ViewTemplateSelector = selector;
        }

        private void Pane_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes of lists inside the panes' content bubble up here too.
            if (e.OriginalSource != sender)
                return;
            var pane = (TabControl)sender;
            if (pane.SelectedItem != null)
                ActiveContent = pane.SelectedItem;
        }

        private void OnActiveContentChanged(object content)
        {
            if (content == null)
                return;
            if (_documentPane.Items.Contains(content))
                _documentPane.SelectedItem = content;
            else if (_anchorablePane.Items.Contains(content))
                _anchorablePane.SelectedItem = content;
        }
    }
}
