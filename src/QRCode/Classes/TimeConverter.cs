/*
 * Formats a stored timestamp string as a short date and a short time in the current culture, for
 * one-way display.
 */
using System;
using System.Windows.Data;

namespace QRCode.Classes
{
    public class TimeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var date = System.Convert.ToString(value);
                // Parsing uses the invariant culture, so stored strings must follow invariant date
                // formats, while the output follows the current culture.
                var time = System.DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture);

                return string.Format("{0} {1}", time.ToShortDateString(), time.ToShortTimeString());
            }
            catch(Exception e)
            {
                // Null, empty or unparseable input shows the current time instead of failing the
                // binding.
                return string.Format("{0} {1}", System.DateTime.Now.ToShortDateString(), System.DateTime.Now.ToShortTimeString());
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
