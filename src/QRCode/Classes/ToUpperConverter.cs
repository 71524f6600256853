/*
 * Binding converter that shows any bound value as upper-case text; it only works one way, because
 * ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Animation; 

namespace QRCode.Classes
{
    public class ToUpperConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert.ToString turns a null object into an empty string, and ToUpper uses the
            // thread's current culture rather than the culture argument.
            return System.Convert.ToString(value).ToUpper();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
