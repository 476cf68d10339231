/*
 * The plug-in's images: the icons shown as thumbnails for a PDF document and for a report that
 * has no abstract file. Both are blank placeholder bitmaps created in code.
 */
using System.Drawing;

namespace VELVOVO.EHRDisplay.Plugin
{
    internal static class Resources
    {
        public static Bitmap pdficon
        {
            get { return CreateIcon(); }
        }

        public static Bitmap reporticon
        {
            get { return CreateIcon(); }
        }

        private static Bitmap CreateIcon()
        {
            Bitmap bitmap = new Bitmap(32, 32);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
            }
            return bitmap;
        }
    }
}
