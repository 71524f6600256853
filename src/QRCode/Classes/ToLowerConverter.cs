/*
 * Lower-cases the string form of any bound value for one-way display. Null becomes an empty
 * string, and ToLower uses the current culture.
 */
using System;
using System.Windows.Data;

namespace QRCode.Classes
{
    public class ToLowerConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToString(value).ToLower();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
