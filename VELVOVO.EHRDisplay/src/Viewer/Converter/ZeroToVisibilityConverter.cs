/*
 * Maps a bound value to Visibility: null or a boxed int 0 collapses the element, and every other
 * value shows it. Used as a markup extension in XAML, it hands each use one shared static
 * instance.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace VELVOVO.EHRDisplay.Viewer.Converter
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class ZeroToVisibilityConverter : MarkupExtension, IValueConverter
    {
        private static ZeroToVisibilityConverter converter;

        public ZeroToVisibilityConverter()
        {
        }

        /// <summary>
        /// Every use after the first gets the cached static instance, not the instance XAML created
        /// for this extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Initialize the Converter, if it does not exist already
            if (converter == null)
            {
                converter = new ZeroToVisibilityConverter();
            }
            // And return it
            return converter;
        }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return Visibility.Collapsed;

            // Only a boxed int is tested, so a long, a double or the string "0" still yields
            // Visible.
            if (value is int)
            {
                int val = (int)value;
                if (val == 0)
                    return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings work; writing a value back throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
