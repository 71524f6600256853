/*
 * Maps a barcode type name to its icon, a PNG under the app-relative Resources/Images folder whose
 * file name is the lower-cased type.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace QRCode.Classes
{
    public class QRIconConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-string value makes the as cast yield null and ToLower throw, so the
            // binding must supply a string.
            string source = (value as string).ToLower();
            return new BitmapImage()
            {
                UriSource = new Uri(string.Format("/Resources/Images/{0}.png", source.ToLower()), UriKind.Relative)
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
