/*
 * Stand-in for the layout picker control (LAYOUTSELECTLib.LayoutSelect): Show opens a small
 * borderless window at a screen point with a grid of maxRows by maxColumns cells, the current
 * layout shaded. Clicking the cell in row r and column c (counted from 1) closes the window and
 * raises LayoutSelected(r, c); clicking elsewhere closes it without a choice.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LAYOUTSELECTLib
{
    public delegate void LayoutSelectedEventHandler(int rows, int columns);

    public class LayoutSelect
    {
        private const int CellSize = 20;

        public event LayoutSelectedEventHandler LayoutSelected;

        /// <summary>
        /// Picker options as the caller sets them; this stand-in has none and ignores the value.
        /// </summary>
        public int Options { get; set; }

        /// <summary>
        /// owner is the caller's window (an IOleWindow); the picker is shown at (x, y) in screen
        /// coordinates.
        /// </summary>
        public void Show(object owner, int rows, int columns, int maxRows, int maxColumns, int x, int y)
        {
            var form = new Form()
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = new Point(x, y),
                ClientSize = new Size(maxColumns * CellSize + 1, maxRows * CellSize + 1),
                TopMost = true
            };
            form.Paint += (sender, e) =>
            {
                for (int r = 0; r < maxRows; r++)
                {
                    for (int c = 0; c < maxColumns; c++)
                    {
                        var cell = new Rectangle(c * CellSize, r * CellSize, CellSize, CellSize);
                        if (r < rows && c < columns) e.Graphics.FillRectangle(Brushes.LightSteelBlue, cell);
                        e.Graphics.DrawRectangle(Pens.Gray, cell);
                    }
                }
            };
            form.MouseClick += (sender, e) =>
            {
                int r = e.Y / CellSize + 1;
                int c = e.X / CellSize + 1;
                form.Close();
                if (r <= maxRows && c <= maxColumns && LayoutSelected != null)
                    LayoutSelected(r, c);
            };
            form.Deactivate += (sender, e) => { if (!form.IsDisposed) form.Close(); };
            form.Show();
        }
    }
}
