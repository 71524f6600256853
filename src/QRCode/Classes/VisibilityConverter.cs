/*
 * Binding converter that makes an element Visible when the bound value is a non-empty string, and
 * Collapsed otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Animation; 


namespace QRCode.Classes
{
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The "as" cast yields null for anything that is not a string, so an int or any
                // other object also collapses the element.
                string currentValue = value as string;
                if (string.IsNullOrEmpty(currentValue)) return Visibility.Collapsed;
                return Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Any exception also produces Collapsed, so the binding never sees an error from
                // this converter.
                string stackTrace = ex.StackTrace.ToString();
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
