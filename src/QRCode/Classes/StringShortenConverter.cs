/*
 * Shortens bound text for list display. It keeps only the first line and cuts it to 15 characters
 * plus "...". Shorter text comes back unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace QRCode.Classes
{
    public class StringShortenConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var STRING_LENGTH = 15;
            var source = System.Convert.ToString(value);

            try
            {
                // Example: "Hello\nWorld" becomes "Hello". That is under 15 characters, so
                // Substring throws and the catch returns "Hello" with no ellipsis. Text of 15
                // characters or more, such as "abcdefghijklmnopq", gives "abcdefghijklmno...".
                if (source.Contains("\n"))
                {
                    source = source.Split('\n')[0];
                }

                return source.Substring(0, STRING_LENGTH) + "...";
            }
            catch (Exception e)
            {
                return source;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
