/*
 * Shows a bound note, or the localized "add note" prompt when there is no note, as a one-way
 * binding converter.
 */
using System;
using System.Windows.Data;
using QRCode.Resources.Strings;

namespace QRCode.Classes
{
    public class GetDefaultAddNoteStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Null becomes an empty string here, so a null note also gets the prompt, and any
                // exception during conversion falls back to the same prompt.
                var text = System.Convert.ToString(value);
                if (string.IsNullOrEmpty(text))
                {
                    return AppResources.WP_ADD_NOTE;
                }

                return text;
            }
            catch(Exception e)
            {
                return AppResources.WP_ADD_NOTE;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
