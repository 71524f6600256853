/*
 * Turns a barcode type tag such as "VCARD" or "SMS" into a localized display label for one-way
 * data binding. Convert turns the bound value into a string and compares it against fixed
 * upper-case tags. A match returns a string from AppResources, which is looked up through its
 * ResourceManager using the current resource culture.
 */
using System;
using System.Windows.Data;
using QRCode.Resources.Strings;

namespace QRCode.Classes
{
    public class BarcodeTypeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert.ToString turns a null value into an empty string, so null matches no tag and
            // ends at the empty result.
            var type = System.Convert.ToString(value);

            // Comparisons are ordinal and case sensitive, so "vcard" or "Vcard" does not match and
            // yields an empty label.
            if(type == "VCARD")
            {
                return AppResources.WP_CONTACT_NORMAL;
            }
            else if(type == "WIFI")
            {
                return AppResources.WP_WIFI_INFO_NORMAL;
            }
            else if(type == "ICAL")
            {
                return AppResources.WP_CALENDAR_EVENT_NORMAL;
            }
            else if(type == "URL")
            {
                return AppResources.WP_WEB_NORMAL;
            }
            else if(type == "EMAIL")
            {
                return AppResources.WP_E_MAIL_NORMAL;
            }
            else if(type == "TEL")
            {
                return AppResources.WP_PHONE_NUMBER_NORMAL;
            }
            else if(type == "SMS")
            {
                return AppResources.WP_MESSAGE_NORMAL;
            }
            else if(type == "MMS")
            {
                // MMS deliberately shares the SMS label, so both message kinds look the same in
                // the list.
                return AppResources.WP_MESSAGE_NORMAL;
            }
            else if(type == "GEO")
            {
                return AppResources.WP_LOCATION_NORMAL;
            }
            else if(type == "TEXT")
            {
                return AppResources.WP_TEXT_NORMAL;
            }
            else if( type == "YOUTUBE")
            {
                return AppResources.WP_YOUTUBE_NORMAL;
            }
            else if (type == "ZUNE")
            {
                return AppResources.WP_ZUNE_NORMAL;
            }

            // An unknown tag gives an empty label rather than the raw tag text.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the forward direction is supported; a binding that writes back through this
            // converter throws here.
            throw new NotImplementedException();
        }

        #endregion
    }
}
