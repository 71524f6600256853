/*
 * Saves a QR record and its barcode fields into a page's state dictionary as flat key/value pairs,
 * and rebuilds them from it later. Each key is a caller-given prefix plus a fixed suffix, so the
 * save and restore methods must use the same suffix strings. PreserveState writes the QR-level
 * entries and then the barcode entries under the same prefix. RestoreQRState reads them back
 * through RestoreBarcodeState and the generic TryGetValue, which supplies a default for each entry
 * that is missing or null. Text boxes get their own pair of methods keyed by the control's Name.
 */
using System;
using System.Collections.Generic;
using QRCode.Classes;
using System.Windows.Controls;

namespace QRCode.Classes
{
    public class TombStoningManager
    {

        /// <summary>
        /// Key is the control's Name plus "_Text", so a text box named "textBox1" is stored under
        /// "textBox1_Text". The barcode Text field uses the same suffix, so a control whose Name
        /// equals a barcode prefix would share that entry.
        /// </summary>
        static public void PreserveStringState(IDictionary<string, object> state, TextBox textBox)
        {
            state[textBox.Name + "_Text"] = textBox.Text;
        }

        /// <summary>
        /// Returns defaultValue when the key is absent or holds null; otherwise the stored object
        /// is cast to string.
        /// </summary>
        static public string RestoreStringState(IDictionary<string, object> state, TextBox textBox, string defaultValue)
        {
            return TryGetValue(state, textBox.Name + "_Text", defaultValue);
        }

        /// <summary>
        /// For qrName "QR1" this writes "QR1_BITMAP", "QR1_DATETIME" and "QR1_DESCRIPTION", then
        /// all the barcode keys such as "QR1_URL" and "QR1_V.N".
        /// </summary>
        static public void PreserveState(IDictionary<string, object> state, QRContent qrContent, string qrName)
        {
            state[qrName + "_BITMAP"] = qrContent.ContentBitmap;
            state[qrName + "_DATETIME"] = qrContent.ContentDateTime;
            state[qrName + "_DESCRIPTION"] = qrContent.ContentDescription;
            // Overload resolution on the BarcodeContent argument picks the private method below,
            // which reuses qrName as the barcode prefix, so the QR and barcode keys share one
            // prefix.
            PreserveState(state, qrContent.Content,qrName);
        }

        /// <summary>
        /// defaultValue applies only to the three QR-level strings; RestoreBarcodeState is called
        /// without it, so missing barcode fields fall back to null. Because defaultValue is a
        /// string, each TryGetValue here resolves T to string, and an entry of another type would
        /// make the cast throw.
        /// </summary>
        static public QRContent RestoreQRState(IDictionary<string, object> state, string qrName, string defaultValue = null)
        {
            var qrContent = new QRContent()
            {
                Content = RestoreBarcodeState(state, qrName),
                ContentBitmap = TryGetValue(state, qrName + "_BITMAP", defaultValue),
                ContentDateTime = TryGetValue(state, qrName + "_DATETIME", defaultValue),
                ContentDescription = TryGetValue(state, qrName + "_DESCRIPTION", defaultValue)
            };
            return qrContent;
        }

        /// <summary>
        /// Every suffix written here must match the one read in RestoreBarcodeState exactly, or
        /// that field comes back as the default after a restore. The nested Zune, VCARD, Wifi and
        /// ICAL members are dereferenced, so they must be non-null when this runs.
        /// </summary>
        static private void PreserveState(IDictionary<string, object> state, BarcodeContent barcodeContent, string barcodeName)
        {
            state[barcodeName + "_TYPE"] = barcodeContent.Type;
            state[barcodeName + "_ORIGINALSTRING"] = barcodeContent.OriginalString;
            state[barcodeName + "_URL"] = barcodeContent.URL;
            state[barcodeName + "_EMail_Address"] = barcodeContent.EMail;
            state[barcodeName + "_Telephone_Number"] = barcodeContent.Telephone;
            state[barcodeName + "_SMS_Recipient"] = barcodeContent.SMS_Recipient;
            state[barcodeName + "_SMS"] = barcodeContent.SMS;
            state[barcodeName + "_MMS_Recipient"] = barcodeContent.MMS_Recipient;
            state[barcodeName + "_MMS"] = barcodeContent.MMS;
            state[barcodeName + "_Geo"] = barcodeContent.Geo;
            state[barcodeName + "_YOUTUBE"] = barcodeContent.YouTube;
            state[barcodeName + "_Zune.ContentType"] = barcodeContent.Zune.ContentType;
            state[barcodeName + "_Zune.ContentIdentifier"] = barcodeContent.Zune.ContentIdentifier;
            state[barcodeName + "_Text"] = barcodeContent.Text;
            state[barcodeName + "_V.N"] = barcodeContent.VCARD.N;
            state[barcodeName + "_V.FN"] = barcodeContent.VCARD.FN;
            state[barcodeName + "_V.PHOTO"] = barcodeContent.VCARD.PHOTO;
            state[barcodeName + "_V.BDAY"] = barcodeContent.VCARD.BDAY;
            state[barcodeName + "_V.ADR"] = barcodeContent.VCARD.ADR;
            state[barcodeName + "_V.LABEL"] = barcodeContent.VCARD.LABEL;
            state[barcodeName + "_V.TEL"] = barcodeContent.VCARD.TEL;
            state[barcodeName + "_V.EMAIL"] = barcodeContent.VCARD.EMAIL;
            state[barcodeName + "_V.MAILER"] = barcodeContent.VCARD.MAILER;
            state[barcodeName + "_V.TZ"] = barcodeContent.VCARD.TZ;
            state[barcodeName + "_V.GEO"] = barcodeContent.VCARD.GEO;
            state[barcodeName + "_V.TITLE"] = barcodeContent.VCARD.TITLE;
            state[barcodeName + "_V.ROLE"] = barcodeContent.VCARD.ROLE;
            state[barcodeName + "_V.LOGO"] = barcodeContent.VCARD.LOGO;
            state[barcodeName + "_V.AGENT"] = barcodeContent.VCARD.AGENT;
            state[barcodeName + "_V.ORG"] = barcodeContent.VCARD.ORG;
            state[barcodeName + "_V.NOTE"] = barcodeContent.VCARD.NOTE;
            state[barcodeName + "_V.REV"] = barcodeContent.VCARD.REV;
            state[barcodeName + "_V.SOUND"] = barcodeContent.VCARD.SOUND;
            state[barcodeName + "_V.URL"] = barcodeContent.VCARD.URL;
            state[barcodeName + "_V.UID"] = barcodeContent.VCARD.UID;
            state[barcodeName + "_V.VERSION"] = barcodeContent.VCARD.VERSION;
            state[barcodeName + "_V.KEY"] = barcodeContent.VCARD.KEY;
            state[barcodeName + "_WIFI.TYPE"] = barcodeContent.Wifi.Type;
            state[barcodeName + "_WIFI.SSID"] = barcodeContent.Wifi.SSID;
            state[barcodeName + "_WIFI.PASSWORD"] = barcodeContent.Wifi.Password;
            state[barcodeName + "_ICAL.SUMMARY"] = barcodeContent.ICAL.Summary;
            state[barcodeName + "_ICAL.START"] = barcodeContent.ICAL.Start;
            state[barcodeName + "_ICAL.END"] = barcodeContent.ICAL.End;
        }

        /// <summary>
        /// Reads the entries written by the private PreserveState for the same prefix and rebuilds
        /// a BarcodeContent field by field.
        /// </summary>
        static private BarcodeContent RestoreBarcodeState(IDictionary<string, object> state, string barcodeName = "CurrentBarCode", string defaultValue = null)
        {
            // Starts from the object ParseBarcode builds for an empty string, which gives the
            // nested Zune, VCARD, Wifi and ICAL members that the assignments below write into.
            // Each field is then overwritten from state.
            var barcodeContent = BarcodeContent.ParseBarcode(string.Empty);
            // The type falls back to TEXT rather than null. Its default is a BarcodeType, so T
            // becomes that enum type and the stored value must be a BarcodeType for the cast to
            // succeed.
            barcodeContent.Type = TryGetValue(state, barcodeName + "_TYPE", BarcodeContent.BarcodeType.TEXT);
            barcodeContent.OriginalString = TryGetValue(state, barcodeName + "_ORIGINALSTRING", defaultValue);
            barcodeContent.URL = TryGetValue(state, barcodeName + "_URL", defaultValue);
            barcodeContent.EMail = TryGetValue(state, barcodeName + "_EMail_Address", defaultValue);
            barcodeContent.Telephone = TryGetValue(state, barcodeName + "_Telephone_Number", defaultValue);
            barcodeContent.SMS_Recipient = TryGetValue(state, barcodeName + "_SMS_Recipient", defaultValue);
            barcodeContent.SMS = TryGetValue(state, barcodeName + "_SMS", defaultValue);
            barcodeContent.MMS_Recipient = TryGetValue(state, barcodeName + "_MMS_Recipient", defaultValue);
            barcodeContent.MMS = TryGetValue(state, barcodeName + "_MMS", defaultValue);
            barcodeContent.Geo = TryGetValue(state, barcodeName + "_Geo", defaultValue);
            barcodeContent.Zune.ContentType = TryGetValue(state, barcodeName + "_Zune.ContentType", defaultValue);
            barcodeContent.Zune.ContentIdentifier = TryGetValue(state, barcodeName + "_Zune.ContentIdentifier", defaultValue);
            barcodeContent.YouTube = TryGetValue(state, barcodeName + "_YOUTUBE", defaultValue);
            barcodeContent.Text = TryGetValue(state, barcodeName + "_Text", defaultValue);
            barcodeContent.VCARD.N = TryGetValue(state, barcodeName + "_V.N", defaultValue);
            barcodeContent.VCARD.FN = TryGetValue(state, barcodeName + "_V.FN", defaultValue);
            barcodeContent.VCARD.PHOTO = TryGetValue(state, barcodeName + "_V.PHOTO", defaultValue);
            barcodeContent.VCARD.BDAY = TryGetValue(state, barcodeName + "_V.BDAY", defaultValue);
            barcodeContent.VCARD.ADR = TryGetValue(state, barcodeName + "_V.ADR", defaultValue);
            barcodeContent.VCARD.LABEL = TryGetValue(state, barcodeName + "_V.LABEL", defaultValue);
            barcodeContent.VCARD.TEL = TryGetValue(state, barcodeName + "_V.TEL", defaultValue);
            barcodeContent.VCARD.EMAIL = TryGetValue(state, barcodeName + "_V.EMAIL", defaultValue);
            barcodeContent.VCARD.MAILER = TryGetValue(state, barcodeName + "_V.MAILER", defaultValue);
            barcodeContent.VCARD.TZ = TryGetValue(state, barcodeName + "_V.TZ", defaultValue);
            barcodeContent.VCARD.GEO = TryGetValue(state, barcodeName + "_V.GEO", defaultValue);
            barcodeContent.VCARD.TITLE = TryGetValue(state, barcodeName + "_V.TITLE", defaultValue);
            barcodeContent.VCARD.ROLE = TryGetValue(state, barcodeName + "_V.ROLE", defaultValue);
            barcodeContent.VCARD.LOGO = TryGetValue(state, barcodeName + "_V.LOGO", defaultValue);
            barcodeContent.VCARD.AGENT = TryGetValue(state, barcodeName + "_V.AGENT", defaultValue);
            barcodeContent.VCARD.ORG = TryGetValue(state, barcodeName + "_V.ORG", defaultValue);
            barcodeContent.VCARD.NOTE = TryGetValue(state, barcodeName + "_V.NOTE", defaultValue);
            barcodeContent.VCARD.REV = TryGetValue(state, barcodeName + "_V.REV", defaultValue);
            barcodeContent.VCARD.SOUND = TryGetValue(state, barcodeName + "_V.SOUND", defaultValue);
            barcodeContent.VCARD.URL = TryGetValue(state, barcodeName + "_V.URL", defaultValue);
            barcodeContent.VCARD.UID = TryGetValue(state, barcodeName + "_V.UID", defaultValue);
            barcodeContent.VCARD.VERSION = TryGetValue(state, barcodeName + "_V.VERSION", defaultValue);
            barcodeContent.VCARD.KEY = TryGetValue(state, barcodeName + "_V.KEY", defaultValue);
            barcodeContent.Wifi.Type = TryGetValue(state, barcodeName + "_WIFI.TYPE", defaultValue);
            barcodeContent.Wifi.SSID = TryGetValue(state, barcodeName + "_WIFI.SSID", defaultValue);
            barcodeContent.Wifi.Password = TryGetValue(state, barcodeName + "_WIFI.PASSWORD", defaultValue);
            barcodeContent.ICAL.Summary = TryGetValue(state, barcodeName + "_ICAL.SUMMARY", defaultValue);
            barcodeContent.ICAL.Start = TryGetValue(state, barcodeName + "_ICAL.START", defaultValue);
            barcodeContent.ICAL.End = TryGetValue(state, barcodeName + "_ICAL.END", defaultValue);
            return barcodeContent;
        }

        /// <summary>
        /// Generic lookup that every restore goes through. T is inferred from defaultValue, so the
        /// caller's default fixes the type the stored object is cast to.
        /// </summary>
        static T TryGetValue<T>(IDictionary<string, object> state, string name, T defaultValue)
        {
            // A key that is present but holds null counts as missing, so the default is returned
            // instead of null being cast.
            if (state.ContainsKey(name)
                  && state[name] != null)
            {
                // A direct cast: it throws InvalidCastException if the stored object is not of
                // type T.
                return (T)state[name];
            }

            return defaultValue;
        }
    }
}
