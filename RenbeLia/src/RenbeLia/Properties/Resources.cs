/*
 * The toolbar and menu images the forms use, as blank 16x16 placeholders created in code.
 */
using System.Drawing;

namespace RenbeLia.Properties
{
    internal static class Resources
    {
        internal static Bitmap AddItem_16x_32 => new Bitmap(16, 16);
        internal static Bitmap RemoveFromCollection_16x_24 => new Bitmap(16, 16);
        internal static Bitmap SummaryView_16x_32 => new Bitmap(16, 16);
        internal static Bitmap Report_16x_32 => new Bitmap(16, 16);
    }
}
