/*
 * Draws a 6-pixel red frame inset by 3 over the adorned element with a transparent fill, using one
 * pen shared by every instance.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;

namespace SumatraPdf.Net
{
  class HighlightAdorner : Adorner
  {
    public HighlightAdorner(UIElement adornedElement)
      : base(adornedElement)
    {
    }

    private static Pen _Pen = new Pen(Brushes.Red, 6);
    protected override void OnRender(DrawingContext drawingContext)
    {
      drawingContext.DrawRectangle(Brushes.Transparent, _Pen, new Rect(3, 3, Math.Max(0, ActualWidth-6), Math.Max(0, ActualHeight-6)));
    }
  }
}
