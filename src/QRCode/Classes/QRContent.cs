/*
 * Saves one scanned or generated code record to a file in the application's isolated storage as
 * flat XML, and reads it back. Save builds a root "QRCode" element with one child per field,
 * including the fields of Content and its nested objects, and reports success as a bool. Load
 * parses that file and copies each child back by element name into a fresh instance. The two
 * methods must use the same element names, because Load looks each one up by its literal name.
 * Element order does not matter to Load.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Linq;

namespace QRCode.Classes
{
    public class QRContent
    {
        /// <summary>
        /// Content is an auto-property and is still null at this point, so the check always passes
        /// and a new BarcodeContent is created. Load relies on this: it writes straight into
        /// Content and its nested objects without creating them.
        /// </summary>
        public QRContent()
        {
            if (this.Content == null)
            {
                this.Content = new BarcodeContent();
            }
        }

        /// <summary>
        /// Stores the arguments as given, with no null checks. If content is null, Content stays
        /// null, and Save then throws at its first Content access and returns false.
        /// </summary>
        public QRContent( string contentBitmap, string contentDescription, string contentDateTime, BarcodeContent content)
        {
            this.ContentBitmap = contentBitmap;
            this.ContentDescription = contentDescription;
            this.ContentDateTime = contentDateTime;
            this.Content = content;
        }

        public string ContentBitmap { get; set; }
        public string ContentDescription { get; set; }
        public string ContentDateTime { get; set; }
        public BarcodeContent Content { get; set; }

        /// <summary>
        /// Returns true only when the whole element tree was built and written. Any exception
        /// returns false, including a null Content or a null nested object such as Wifi or VCARD.
        /// FileMode.Create replaces any existing file at path.
        /// </summary>
        public static bool Save(QRContent qRContent, string path)
        {
            try
            {
                using (IsolatedStorageFile fileSpace = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream(path, FileMode.Create, fileSpace))
                    {
                        using(StreamWriter sw = new StreamWriter(fileStream))
                        {
                            // A null string property becomes an empty element, and Load reads it
                            // back as an empty string, so null fields come back as "". The Type
                            // enum is stored as its member name. Renaming any element here
                            // requires the same rename in Load.
                            XElement xElement = new XElement("QRCode",
                                new XElement("ContentBitmap", qRContent.ContentBitmap),
                                new XElement("ContentDateTime", qRContent.ContentDateTime),
                                new XElement("ContentDescription", qRContent.ContentDescription),
                                new XElement("OriginalString", qRContent.Content.OriginalString),
                                new XElement("Type", qRContent.Content.Type),
                                new XElement("EMail", qRContent.Content.EMail),
                                new XElement("Geo", qRContent.Content.Geo),
                                new XElement("MMS_Recipient", qRContent.Content.MMS_Recipient),
                                new XElement("MMS", qRContent.Content.MMS),
                                new XElement("SMS_Recipient", qRContent.Content.SMS_Recipient),
                                new XElement("SMS", qRContent.Content.SMS),
                                new XElement("Telephone", qRContent.Content.Telephone),
                                new XElement("Text", qRContent.Content.Text),
                                new XElement("URL", qRContent.Content.URL),
                                new XElement("YouTube", qRContent.Content.YouTube),
                                new XElement("Zune.ContentType", qRContent.Content.Zune.ContentType),
                                new XElement("Zune.ContentIdentifier", qRContent.Content.Zune.ContentIdentifier),
                                new XElement("Wifi.Type", qRContent.Content.Wifi.Type),
                                new XElement("Wifi.SSID", qRContent.Content.Wifi.SSID),
                                new XElement("Wifi.Password", qRContent.Content.Wifi.Password),
                                new XElement("VCARD.ADR", qRContent.Content.VCARD.ADR),
                                new XElement("VCARD.AGENT", qRContent.Content.VCARD.AGENT),
                                new XElement("VCARD.BDAY", qRContent.Content.VCARD.BDAY),
                                new XElement("VCARD.EMAIL", qRContent.Content.VCARD.EMAIL),
                                new XElement("VCARD.FN", qRContent.Content.VCARD.FN),
                                new XElement("VCARD.GEO", qRContent.Content.VCARD.GEO),
                                new XElement("VCARD.KEY", qRContent.Content.VCARD.KEY),
                                new XElement("VCARD.LABEL", qRContent.Content.VCARD.LABEL),
                                new XElement("VCARD.LOGO", qRContent.Content.VCARD.LOGO),
                                new XElement("VCARD.MAILER", qRContent.Content.VCARD.MAILER),
                                new XElement("VCARD.N", qRContent.Content.VCARD.N),
                                new XElement("VCARD.NOTE", qRContent.Content.VCARD.NOTE),
                                new XElement("VCARD.ORG", qRContent.Content.VCARD.ORG),
                                new XElement("VCARD.PHOTO", qRContent.Content.VCARD.PHOTO),
                                new XElement("VCARD.REV", qRContent.Content.VCARD.REV),
                                new XElement("VCARD.ROLE", qRContent.Content.VCARD.ROLE),
                                new XElement("VCARD.SOUND", qRContent.Content.VCARD.SOUND),
                                new XElement("VCARD.TEL", qRContent.Content.VCARD.TEL),
                                new XElement("VCARD.TITLE", qRContent.Content.VCARD.TITLE),
                                new XElement("VCARD.TZ", qRContent.Content.VCARD.TZ),
                                new XElement("VCARD.UID", qRContent.Content.VCARD.UID),
                                new XElement("VCARD.URL", qRContent.Content.VCARD.URL),
                                new XElement("VCARD.UID", qRContent.Content.VCARD.UID),
                                new XElement("VCARD.VERSION", qRContent.Content.VCARD.VERSION),
                                new XElement("ICAL.Summary", qRContent.Content.ICAL.Summary),
                                new XElement("ICAL.Start", qRContent.Content.ICAL.Start),
                                new XElement("ICAL.End", qRContent.Content.ICAL.End)
                                );

                            // Writes the tree's string form with no XML declaration. The
                            // StreamWriter encodes the text as UTF-8.
                            sw.Write(xElement);
                            sw.Close();
                            fileStream.Close();
                            fileSpace.Dispose();
                        }
                    }
                    // Reached only after the write finished. The using blocks dispose the writer,
                    // stream and store again, which is harmless after Close.
                    return true;
                }
            }
            catch (Exception ex)
            {
                ex.StackTrace.ToString();
                // The caller learns only that saving failed, not why.
                return false;
            }
        }

        /// <summary>
        /// Opens an existing file with FileMode.Open, so a missing path throws. Load never returns
        /// null: it either returns a fully filled instance or throws.
        /// </summary>
        public static QRContent Load(string path)
        {
            try
            {
                using (IsolatedStorageFile fileSpace = IsolatedStorageFile.GetUserStoreForApplication())
                using (IsolatedStorageFileStream fileStream = fileSpace.OpenFile(path, FileMode.Open))
                {
                    XmlReader xReader = XmlReader.Create(fileStream);

                    // Returns the root "QRCode" element, so each field below is looked up as a
                    // direct child of it.
                    XElement element = XElement.Load(xReader);

                    QRContent qRContent = new QRContent();
                    // Element returns null for a missing child, so reading Value then throws, and
                    // the whole load fails if any expected name is absent. Files written by Save
                    // contain every name.
                    qRContent.ContentBitmap = element.Element("ContentBitmap").Value;
                    qRContent.ContentDateTime = element.Element("ContentDateTime").Value;
                    qRContent.ContentDescription = element.Element("ContentDescription").Value;
                    // With ignoreCase true, a type saved as its member name parses back whatever
                    // its letter case. An unknown name throws ArgumentException, which the catch
                    // below turns into a plain Exception.
                    qRContent.Content.Type = (BarcodeContent.BarcodeType)Enum.Parse(typeof(BarcodeContent.BarcodeType), element.Element("Type").Value, true);
                    qRContent.Content.OriginalString = element.Element("OriginalString").Value;
                    qRContent.Content.EMail = element.Element("EMail").Value;
                    qRContent.Content.Geo = element.Element("Geo").Value;
                    qRContent.Content.MMS_Recipient = element.Element("MMS_Recipient").Value;
                    qRContent.Content.MMS = element.Element("MMS").Value;
                    qRContent.Content.SMS_Recipient = element.Element("SMS_Recipient").Value;
                    qRContent.Content.SMS = element.Element("SMS").Value;
                    qRContent.Content.Telephone = element.Element("Telephone").Value;
                    qRContent.Content.Text = element.Element("Text").Value;
                    qRContent.Content.URL = element.Element("URL").Value;
                    qRContent.Content.YouTube = element.Element("YouTube").Value;
                    // These assignments need Zune, Wifi, VCARD and ICAL to already exist on
                    // Content. Otherwise they throw NullReferenceException.
                    qRContent.Content.Zune.ContentType = element.Element("Zune.ContentType").Value;
                    qRContent.Content.Zune.ContentIdentifier = element.Element("Zune.ContentIdentifier").Value;
                    qRContent.Content.Wifi.Type = element.Element("Wifi.Type").Value;
                    qRContent.Content.Wifi.SSID = element.Element("Wifi.SSID").Value;
                    qRContent.Content.Wifi.Password = element.Element("Wifi.Password").Value;
                    qRContent.Content.VCARD.ADR = element.Element("VCARD.ADR").Value;
                    qRContent.Content.VCARD.AGENT = element.Element("VCARD.AGENT").Value;
                    qRContent.Content.VCARD.BDAY = element.Element("VCARD.BDAY").Value;
                    qRContent.Content.VCARD.EMAIL = element.Element("VCARD.EMAIL").Value;
                    qRContent.Content.VCARD.FN = element.Element("VCARD.FN").Value;
                    qRContent.Content.VCARD.GEO = element.Element("VCARD.GEO").Value;
                    qRContent.Content.VCARD.KEY = element.Element("VCARD.KEY").Value;
                    qRContent.Content.VCARD.LABEL = element.Element("VCARD.LABEL").Value;
                    qRContent.Content.VCARD.LOGO = element.Element("VCARD.LOGO").Value;
                    qRContent.Content.VCARD.MAILER = element.Element("VCARD.MAILER").Value;
                    qRContent.Content.VCARD.N = element.Element("VCARD.N").Value;
                    qRContent.Content.VCARD.NOTE = element.Element("VCARD.NOTE").Value;
                    qRContent.Content.VCARD.ORG = element.Element("VCARD.ORG").Value;
                    qRContent.Content.VCARD.PHOTO = element.Element("VCARD.PHOTO").Value;
                    qRContent.Content.VCARD.REV = element.Element("VCARD.REV").Value;
                    qRContent.Content.VCARD.ROLE = element.Element("VCARD.ROLE").Value;
                    qRContent.Content.VCARD.SOUND = element.Element("VCARD.SOUND").Value;
                    qRContent.Content.VCARD.TEL = element.Element("VCARD.TEL").Value;
                    qRContent.Content.VCARD.TITLE = element.Element("VCARD.TITLE").Value;
                    qRContent.Content.VCARD.TZ = element.Element("VCARD.TZ").Value;
                    qRContent.Content.VCARD.UID = element.Element("VCARD.UID").Value;
                    qRContent.Content.VCARD.URL = element.Element("VCARD.URL").Value;
                    qRContent.Content.VCARD.UID = element.Element("VCARD.UID").Value;
                    qRContent.Content.VCARD.VERSION = element.Element("VCARD.VERSION").Value;
                    qRContent.Content.ICAL.Summary = element.Element("ICAL.Summary").Value;
                    qRContent.Content.ICAL.Start = element.Element("ICAL.Start").Value;
                    qRContent.Content.ICAL.End = element.Element("ICAL.End").Value;


                    // Closes the reader and the stream before returning. The using blocks dispose
                    // the stream and the store again on exit.
                    xReader.Close();
                    fileStream.Close();
                    fileStream.Dispose();

                    return qRContent;
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether a missing file, a missing element or a bad type name, is
                // rethrown as a plain Exception whose message is the original stack trace. The
                // original exception type and message are not kept.
                throw new Exception(ex.StackTrace.ToString());
            }
        }
    }
}
