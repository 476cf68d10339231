/*
 * Loads the image at a bound path string into a BitmapImage for display; only one-way conversion
 * is supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer
{
    public class ImagePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string imgPath = (string)value;

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad reads the whole image during EndInit, so the file is not held open
            // afterwards.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            // The path must be absolute or a full URI; a relative path throws UriFormatException.
            bitmap.UriSource = new Uri(imgPath);
            bitmap.EndInit();

            return bitmap;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
