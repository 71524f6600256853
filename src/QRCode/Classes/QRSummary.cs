/*
 * Holds one history entry of a scan as six strings: its saved picture path, content XML path,
 * note, type, time text and one-line summary.
 */
namespace QRCode.Classes
{
    public class QRSummary
    {
        public QRSummary()
        {
        }

        /// <summary>
        /// Each argument is stored exactly as given, with no checks, so any of them may be null.
        /// </summary>
        public QRSummary(string jpegPath, string xmlPath, string description, string type, string dateTimeString, string summary)
        {
            this.JpegPath = jpegPath;
            this.XmlPath = xmlPath;
            this.Description = description;
            this.Type = type;
            this.DateTimeString = dateTimeString;
            this.Summary = summary;
        }

        public string JpegPath { get; set; }
        public string XmlPath { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string DateTimeString { get; set; }
        public string Summary { get; set; }
    }
}
