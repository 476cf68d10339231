/*
 * Passes a value through a binding, in either direction, only when it is a radiology, document or
 * entity view model. Any other value gives Binding.DoNothing, so the target keeps what it already
 * holds.
 */
using VELVOVO.EHRDisplay.Viewer.ViewModel;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace VELVOVO.EHRDisplay.Viewer.Converter
{
    public class ActiveDocumentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is RadiologyViewModel || value is DocumentViewModel || value is EntityViewModel) return value;
            else return Binding.DoNothing;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is RadiologyViewModel || value is DocumentViewModel || value is EntityViewModel) return value;
            else return Binding.DoNothing;
        }
    }
}
