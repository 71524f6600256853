/*
 * Serializes an ObservableCollection<T> to XML text and stores it in isolated storage, and reads
 * such a file back. Saving builds the XML in memory first and writes the file only if
 * serialization succeeded.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using GALRALIO.Library.Common.IO;

namespace QRCode.Classes
{
    public class SerializeHelper
    {
        public SerializeHelper()
        {

        }

          /// <summary>
          /// Returns nothing and swallows every failure. If serialization fails, the existing file
          /// at Path is left unchanged.
          /// </summary>
          public static void  SaveCollectionToIsolatedStorage<T>(ObservableCollection<T> Items, string Path)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // No XML declaration and indented output. The whole document is built as a string
                // before anything touches storage.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    Encoding = Encoding.UTF8,
                    Indent = true,
                };

                XmlWriter writer = XmlWriter.Create(sb, settings);

                XmlSerializer serializer;

                using (writer)
                {
                    // Uses the runtime type of Items. A null Items throws here and is caught by
                    // the outer handler, so nothing is written.
                    serializer = new XmlSerializer(Items.GetType());

                    try
                    {
                        serializer.Serialize(writer, Items);
                    }
                    catch (InvalidOperationException e)
                    {
                        e.Message.ToString();
                        // Returning here skips the file write below.
                        return;
                    }
            
                    writer.Close();
                }

                // Writes the XML text to Path through the storage helper, passing its Create
                // option for directories.
                IsolatedStorageHelper.CreateFileWithStringContent(Path, sb.ToString(), IsolatedStorageHelper.DirectoryCreatingOption.Create);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

        }

        /// <summary>
        /// Has three outcomes: the deserialized collection; null when the XML cannot be
        /// deserialized; or an empty collection for any other failure, such as a missing file.
        /// </summary>
        public static ObservableCollection<T> LoadCollectionFromIsolatedStorage<T>( string Path)
        {
            try
            {
                using (StreamReader sr = new StreamReader(new IsolatedStorageFileStream(Path, System.IO.FileMode.Open, IsolatedStorageHelper.IsolatedStorageHelperFile)))
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings
                    {
                        IgnoreWhitespace = true,
                    };

                    XmlReader reader = XmlReader.Create(sr, readerSettings);

                    XmlSerializer serializer;

                    using (reader)
                    {
                        // Uses the declared type ObservableCollection<T>. A file saved from a
                        // different runtime type may not deserialize here.
                        serializer = new XmlSerializer(typeof(ObservableCollection<T>));

                        try
                        {
                            return serializer.Deserialize(reader) as ObservableCollection<T>;
                        }
                        catch (InvalidOperationException e)
                        {
                            e.Message.ToString();
                            // Null signals unreadable content, which callers can tell apart from
                            // the empty collection returned below.
                            return null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // An empty collection is returned when the file could not be opened or read, for
                // example when nothing was saved yet.
                return new ObservableCollection<T>();
            }
        }
    }
}
