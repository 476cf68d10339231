/*
 * Turns a string into a zero-length GridLength: "*" gives a star-sized length, and any other
 * string, or null, gives a pixel length. Converting back returns "*" or "0" from the unit alone,
 * so no size is carried.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer
{
    public class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string throws InvalidCastException.
            string gridLength = (string)value;
            return new GridLength(0, gridLength == "*" ? GridUnitType.Star : GridUnitType.Pixel);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (((GridLength)value).IsStar)
            {
                return "*";
            }
            else
            {
                return "0";
            }
        }
    }
}
