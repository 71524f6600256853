/*
 * Shows an element only when the bound string is missing: null, empty or non-string values give
 * Visible, and any other text gives Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QRCode.Classes
{
    public class InvertVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The as cast turns any non-string value into null, so a bound number or object
                // counts as empty and the element is shown.
                var source = value as string;
                if (string.IsNullOrEmpty(source))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
            catch (Exception e)
            {
                e.StackTrace.ToString();
                // Any exception also falls back to Visible.
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
