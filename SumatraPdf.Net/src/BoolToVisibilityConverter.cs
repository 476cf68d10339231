/*
 * Maps a bool to Visible or Collapsed for bindings, and maps back only Visible to true.
 */
using System;
using System.Windows.Data;

namespace SumatraPdf.Net
{
	public class BoolToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// This unboxing cast throws on a null or non-bool value rather than falling back to a
			// default.
			System.Boolean param = (System.Boolean)value;
			if (param)
				return System.Windows.Visibility.Visible;
			else
				return System.Windows.Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			System.Windows.Visibility param = (System.Windows.Visibility)value;
			if (param == System.Windows.Visibility.Visible)
				return true;
			else
				return false;
		}
	}
}
