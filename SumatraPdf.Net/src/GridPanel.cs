/*
 * Lays out its children as pages of a Rows by Columns grid, showing one page at a time and hiding
 * every other child. The scroll position counts whole pages, so page p begins at child
 * p*Rows*Columns. UpdateScrollBar recomputes the page range and the CanScroll flags on every
 * measure and arrange pass, and clamps the position into that range. ArrangeOverride stores the
 * cell rectangles of one page, and OnRender reuses them to paint dark gray strips in the spacing
 * between cells. FullScreen switches to a 1 by 1 grid and back, remembering the earlier grid and
 * page.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace SumatraPdf.Net
{
  public class GridPanel : Panel
  {
    public static readonly DependencyProperty ColumnsProperty =
        DependencyProperty.Register("Columns",
        typeof(int), typeof(GridPanel),
        new PropertyMetadata(0));

    public static readonly DependencyProperty RowsProperty =
        DependencyProperty.Register("Rows",
        typeof(int), typeof(GridPanel),
        new PropertyMetadata(0));

    public static readonly DependencyProperty ColumnSpacingProperty =
        DependencyProperty.Register("ColumnSpacing",
        typeof(double), typeof(GridPanel),
        new PropertyMetadata(0.0));

    public static readonly DependencyProperty RowSpacingProperty =
        DependencyProperty.Register("RowSpacing",
        typeof(double), typeof(GridPanel),
        new PropertyMetadata(0.0));

    public static readonly DependencyProperty CanScrollForwardProperty =
      DependencyProperty.Register("CanScrollForward",
      typeof(bool), typeof(GridPanel),
      new UIPropertyMetadata(false));

    public static readonly DependencyProperty CanScrollBackwardProperty =
      DependencyProperty.Register("CanScrollBackward",
      typeof(bool), typeof(GridPanel),
      new UIPropertyMetadata(false));

    public int Columns
    {
      set { SetValue(ColumnsProperty, value); }
      get { return (int)GetValue(ColumnsProperty); }
    }

    public bool IsFullScreen { get; set; }

    public int Rows
    {
      set { SetValue(RowsProperty, value); }
      get { return (int)GetValue(RowsProperty); }
    }

    public double ColumnSpacing
    {
      set { SetValue(ColumnSpacingProperty, value); }
      get { return (double)GetValue(ColumnSpacingProperty); }
    }

    public double RowSpacing
    {
      set { SetValue(RowSpacingProperty, value); }
      get { return (double)GetValue(RowSpacingProperty); }
    }

    public bool CanScrollForward
    {
      set { SetValue(CanScrollForwardProperty, value); }
      get { return (bool)GetValue(CanScrollForwardProperty); }
    }

    public bool CanScrollBackward
    {
      set { SetValue(CanScrollBackwardProperty, value); }
      get { return (bool)GetValue(CanScrollBackwardProperty); }
    }

    private int ChildCount
    {
      get
      {
        return Children != null ? Children.Count : 0;
      }
    }

    private void UpdateScrollBar(int scrollPos, Size availableSize)
    {
      // Counts grid rows over all children, rounding up: 10 children in 2 columns give (10+2-1)/2
      // = 5.
      _VirtualRange = ChildCount > 0 ? (ChildCount + Columns - 1) / Columns : 0;
      // Last valid page index: 10 children on a 2 by 2 page give ceil(10/4) - 1 = 2, so pages 0 to
      // 2; with no children it is 0.
      _ScrollRange = ChildCount > 0 ? (int)Math.Ceiling((double)ChildCount / (Rows * Columns)) - 1 : 0;
      _PageSize = Rows;
      _LineSize = 1;
      // Clamps the requested page so that fewer children or a larger page never leave the position
      // past the last page.
      _ScrollPos = Math.Min(scrollPos, _ScrollRange);
      // An unbounded height falls back to the height already rendered, which keeps cell heights
      // finite.
      _ScrollArea = new Size(availableSize.Width, double.IsInfinity(availableSize.Height) ? ActualHeight : availableSize.Height);
      CanScrollForward = _ScrollPos < _ScrollRange;
      CanScrollBackward = _ScrollPos > 0;
    }

    /// <summary>
    /// Cell rectangles of one page in row-major order, relative to the panel; ArrangeOverride fills
    /// them and OnRender reads them.
    /// </summary>
    private Rect[] ChildBounds = null;
    private int _ScrollRange = 0;
    private int _VirtualRange = 0;
    /// <summary>
    /// Current page index, starting at 0; in full-screen mode each page holds one child, so it
    /// equals the child index.
    /// </summary>
    private int _ScrollPos = 0;
    private int _LineSize = 0;
    private int _PageSize = 0;
    private Size _ScrollArea;

    public GridPanel()
    {
    }

    protected override void OnRender(DrawingContext dc)
    {
      base.OnRender(dc);

      Console.WriteLine("OnRender");
      // Draws only after an arrange for the current grid size, so every index below stays inside
      // ChildBounds.
      if (ChildBounds != null && ChildBounds.Length == Rows * Columns)
      {
        // Each vertical strip runs from the top-right of a top-row cell to the bottom-left of the
        // next column's cell in the bottom row: for 2 rows and 3 columns, offset is 3 and the
        // first strip spans cell 0 to cell 4.
        int offset = (Rows - 1) * Columns;
        for (int i = 0; i < Columns - 1; ++i)
        {
          Rect r = new Rect(ChildBounds[i].TopRight, ChildBounds[i + offset + 1].BottomLeft);
          dc.DrawRectangle(Brushes.DarkGray, null, r);
        }
        // Each horizontal strip runs from the bottom-left of a row's first cell to the top-right
        // of the next row's last cell, at index i*Columns + 2*Columns - 1.
        offset = Columns * 2 - 1;
        for (int i = 0; i < Rows - 1; ++i)
        {
          Rect r = new Rect(ChildBounds[i * Columns].BottomLeft, ChildBounds[i * Columns + offset].TopRight);
          dc.DrawRectangle(Brushes.DarkGray, null, r);
        }
      }
    }

    /// <summary>
    /// Grid size before full screen; zero in either value means the panel is not in full-screen
    /// mode.
    /// </summary>
    private int _PreviousRows = 0;
    private int _PreviousColumns = 0;
    private int _PreviousScrollPos = 0;

    public void SetRowsColumns(int rows, int columns)
    {
      Rows = rows;
      Columns = columns;
      // Clearing these makes the next FullScreen call enter full screen rather than restore, so
      // FullScreen must save them after calling this method.
      _PreviousRows = 0;
      _PreviousColumns = 0;

      // Reclamps the current page to the page count of the new grid.
      UpdateScrollBar(_ScrollPos, new Size(Width, Height));
      UpdateLayout();
      InvalidateVisual();
    }

    public void Scroll(bool forward)
    {
      // InvalidateVisual forces a new layout pass, whose UpdateScrollBar refreshes the CanScroll
      // flags and whose ArrangeOverride shows the new page.
      if (forward)
      {
        if (_ScrollPos < _ScrollRange)
        {
          _ScrollPos++;
          InvalidateVisual();
        }
      }
      else if (_ScrollPos > 0)
      {
        _ScrollPos--;
        InvalidateVisual();
      }
    }

    public int GetScrollPos()
    {
      return _ScrollPos;
    }

    private void ScrollTo(int scrollPos)
    {
      // Positions outside 0 to the last page are ignored.
      if (scrollPos >= 0 && scrollPos <= _ScrollRange)
      {
        _ScrollPos = scrollPos;
        CanScrollForward = _ScrollPos < _ScrollRange;
        CanScrollBackward = _ScrollPos > 0;
        InvalidateVisual();
      }
    }

    public void EnsureVisible(int childIndex)
    {
      if (childIndex < 0 || childIndex >= ChildCount) return;

      // Each page holds Rows*Columns children, so child 7 of a 2 by 2 grid is on page 1.
      ScrollTo(childIndex / (Rows * Columns));
    }

    protected override Size MeasureOverride(Size availableSize)
    {
      Console.WriteLine("MeasureOverride");
      UpdateScrollBar(_ScrollPos, availableSize);
      // Asks for no space; children are measured only in ArrangeOverride, at cell size.
      return default(Size);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
      Console.WriteLine("ArrangeOverride");
      UpdateScrollBar(_ScrollPos, finalSize);

      int count = Columns * Rows;

      Size orgChildSize = default(Size);
      // The cells share what is left after the gaps: width 410, 3 columns and spacing 10 give (410
      // - 20) / 3 = 130, which places the columns at x = 0, 140 and 280.
      // A panel narrower or shorter than its gaps gives empty cells.
      orgChildSize.Width = Math.Max(0, (_ScrollArea.Width - (Columns - 1) * ColumnSpacing) / Columns);
      orgChildSize.Height = Math.Max(0, (_ScrollArea.Height - (Rows - 1) * RowSpacing) / Rows);
      Console.WriteLine("ArrangeOverride - Width {0}", orgChildSize.Width);


      // Resized on every arrange so its length matches the Rows*Columns that OnRender checks.
      Array.Resize(ref ChildBounds, count);
      for (int i = 0; i < count; ++i)
      {
        int x = i % Columns;
        int y = i / Columns;

        Point orgChildPos = new Point();
        orgChildPos.X = x * (orgChildSize.Width + ColumnSpacing);
        orgChildPos.Y = y * (orgChildSize.Height + RowSpacing);

        Rect bounds = new Rect(orgChildPos, orgChildSize);
        ChildBounds[i] = bounds;
      }

      // First child of the current page; children before it or past the page's cell count are
      // hidden, and the rest fill the cells in order.
      var firstElemIdx = _ScrollPos * Rows * Columns;
      for (int i = 0; i < ChildCount; ++i)
      {
        if (i < firstElemIdx || i-firstElemIdx >= count)
        {
          Children[i].Visibility = Visibility.Hidden;
        }
        else
        {
          Children[i].Measure(orgChildSize);
          Children[i].Arrange(ChildBounds[i-firstElemIdx]);
          Children[i].Visibility = Visibility.Visible;
        }
      }
      return finalSize;
    }

    public void FullScreen(int index)
    {
      // When entering full screen, the old grid is saved after SetRowsColumns, because that call
      // clears the saved values.
      if (_PreviousRows == 0 || _PreviousColumns == 0)
      {
        int previousRows = Rows;
        int previousColumns = Columns;
        _PreviousScrollPos = _ScrollPos;
        // With one cell per page, this page index selects the child at that index.
        _ScrollPos = index;
        SetRowsColumns(1, 1);
        _PreviousRows = previousRows;
        _PreviousColumns = previousColumns;

        IsFullScreen = true;
      }
      else if (_PreviousRows != 0 && _PreviousColumns != 0)
      {
        // Leaving full screen restores the grid, and the new range clamps the page;
        // ScrollToPreviousPos goes back to the page saved on entry.
        SetRowsColumns(_PreviousRows, _PreviousColumns);
        IsFullScreen = false;
      }
    }

    public void ScrollToPreviousPos()
    {
      ScrollTo(_PreviousScrollPos);
    }
  }
}
