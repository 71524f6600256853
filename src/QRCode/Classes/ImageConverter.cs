/*
 * Binds an isolated-storage image path to a BitmapImage by passing it to
 * Utility.LoadJpegFromIsolatedStorage; the reverse direction throws.
 */
using System;
using System.Windows.Data;

namespace QRCode.Classes
{
    public class ImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string value becomes null through the as cast and is passed on as null.
            return Utility.LoadJpegFromIsolatedStorage(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
