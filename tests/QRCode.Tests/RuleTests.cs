/*
 * Checks the rules the app's pages rely on, one case per test. It covers how scanned text becomes
 * a barcode kind with labelled items and readable text, how content and history are saved to and
 * loaded from isolated storage, what tombstoning keeps, what the converters and string helpers
 * return, how bitmaps rotate, and that the QR writer and reader round-trip. Because the base class
 * wipes isolated storage before each test, every test starts with no saved files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using GALRALIO.Library.Common.QRCode;
using QRCode.Classes;
using Xunit;

namespace QRCode.Tests
{
    // The rules the jobs rest on.
    public class RuleTests : PhoneTest
    {
        /// <summary>
        /// Each row gives the raw text, the expected kind name and the items as "label=value"
        /// joined by "|". The rows fix the splits: the URL row ends at the first space and the rest
        /// becomes text content, SMSTO and MMSTO with no message still give an empty text content,
        /// and "10:30" stays whole because only the colon after the number splits.
        /// </summary>
        [Theory]
        [InlineData("http://example.com/a b", "URL", "view website=http://example.com/a|text content=b")]
        [InlineData("URLTO:example.com", "URL", "view website=http://example.com")]
        [InlineData("MAILTO:me@example.com hi", "EMAIL", "send e-mail=me@example.com|text content=hi")]
        [InlineData("TEL:0101234567", "TEL", "call mobile=0101234567")]
        [InlineData("SMSTO:0101234567:hello", "SMS", "text mobile=0101234567|text content=hello")]
        [InlineData("SMSTO:0101234567", "SMS", "text mobile=0101234567|text content=")]
        [InlineData("MMS:0101234567:hi", "MMS", "text mobile=0101234567|text content=hi")]
        [InlineData("MMSTO:0101234567:see you at 10:30", "MMS", "text mobile=0101234567|text content=see you at 10:30")]
        [InlineData("MMSTO:0101234567", "MMS", "text mobile=0101234567|text content=")]
        [InlineData("GEO:37.5,127.0", "GEO", "location=37.5,127.0")]
        [InlineData("MECARD:N:Kim;TEL:0101234567;EMAIL:kim@example.com;ADR:Seoul;URL:http://example.com;NOTE:hi;X:y;;", "VCARD",
            "name=Kim|call mobile=0101234567|text mobile=0101234567|send e-mail=kim@example.com|address=Seoul|view website=http://example.com|note=hi;y")]
        [InlineData("WIFI:T:WPA;S:home;P:secret;;", "WIFI", "wi-fi info=authentication type : WPA\nssid : home\npassword : secret")]
        [InlineData("WIFI:T:WPA;S:my home;P:open sesame;; Scan me", "WIFI", "wi-fi info=authentication type : WPA\nssid : my home\npassword : open sesame|text content=Scan me")]
        [InlineData("BEGIN:VEVENT\nSUMMARY:Meeting\nDTSTART:20261211T100000Z\nDTEND:20261211T110000Z\nEND:VEVENT", "ICAL",
            "calendar event=summary : Meeting\nbegin : 20261211T100000Z\nend : 20261211T110000Z\n")]
        [InlineData("youtube://www.youtube.com/watch?v=abc", "YOUTUBE", "view video=youtube://www.youtube.com/watch?v=abc")]
        [InlineData("Game|zune://navigate/?appID=1234", "ZUNE", "text content=Game|zune application=1234")]
        [InlineData("http://social.zune.net/redirect?type=album&id=abc", "ZUNE", "zune music=http://social.zune.net/External/LaunchZuneProtocol.aspx?pathuri=navigate?albumid=abc")]
        [InlineData("http://social.zune.net/", "ZUNE", "zune music=http://social.zune.net/External/LaunchZuneProtocol.aspx?pathuri=navigate?")]
        [InlineData("just words", "TEXT", "text content=just words")]
        public void ParseBarcodeFindsTheKindAndItsItems(string text, string type, string items)
        {
            // ParseBarcode both picks the kind and fills that kind's fields.
            var content = BarcodeContent.ParseBarcode(text);

            Assert.Equal(type, content.Type.ToString());
            // Joining the items into one string checks their order, labels and values in a single
            // assertion.
            Assert.Equal(items, string.Join("|", content.ConvertToObservableCollection().Select(i => i.BarcodeContentTypeString + "=" + i.BarcodeContentValue)));
        }

        /// <summary>
        /// The plain-text row starts with a newline and the event row ends with one, so these exact
        /// strings fix the layout around the fields.
        /// </summary>
        [Theory]
        [InlineData("MECARD:N:Kim;TEL:0101234567;EMAIL:kim@example.com;;", "name : Kim\nphone : 0101234567\ne-mail : kim@example.com")]
        [InlineData("WIFI:T:WPA;S:home;P:secret;;", "authentication type : WPA\nssid : home\npassword : secret")]
        [InlineData("BEGIN:VEVENT\nSUMMARY:Meeting\nEND:VEVENT", "summary : Meeting\n")]
        [InlineData("SMSTO:0101234567:hello", "phone : 0101234567\nmessage : hello")]
        [InlineData("just words", "\ntext : just words")]
        public void ConvertToHumanReadableTextNamesEachField(string text, string readable)
        {
            Assert.Equal(readable, BarcodeContent.ParseBarcode(text).ConvertToHumanReadableText());
        }

        [Fact]
        public void QRContentSavesAndLoadsItsContentAndALoadOfAMissingFileThrows()
        {
            // A VCARD with only a name and a phone, plus a description, so the load can be checked
            // field by field.
            var content = new QRContent("a.jpeg", "note", "12/11/2026 10:00:00", BarcodeContent.ParseBarcode("MECARD:N:Kim;TEL:0101234567;;"));

            // Save reports success with true.
            Assert.True(QRContent.Save(content, "a.xml"));
            var loaded = QRContent.Load("a.xml");

            // The tuple compares every field at once; ContentBitmap comes back as the same path
            // string.
            Assert.Equal(("a.jpeg", "12/11/2026 10:00:00", "note", BarcodeContent.BarcodeType.VCARD, "Kim", "0101234567", content.Content.OriginalString),
                (loaded.ContentBitmap, loaded.ContentDateTime, loaded.ContentDescription, loaded.Content.Type, loaded.Content.VCARD.N, loaded.Content.VCARD.TEL, loaded.Content.OriginalString));
            // Loading a file that does not exist throws rather than returning an empty content.
            Assert.ThrowsAny<Exception>(() => QRContent.Load("missing.xml"));
        }

        [Fact]
        public void SerializeHelperReplacesTheFileAndReadsItBackAndAMissingFileIsAnEmptyHistory()
        {
            // The store was just wiped, so the file under "history/" is absent and the load gives
            // an empty collection, not an error.
            Assert.Empty(SerializeHelper.LoadCollectionFromIsolatedStorage<QRSummary>("history/QRSummaries.xml"));
            var first = new QRSummary("a.jpeg", "a.xml", "note", "TEL", "12/11/2026 10:00:00", "0101234567");
            var second = new QRSummary("b.jpeg", "b.xml", string.Empty, "URL", "12/11/2026 11:00:00", "http://example.com");

            // Two entries are written first, so the next save can show that it replaces them
            // rather than appending.
            SerializeHelper.SaveCollectionToIsolatedStorage(new ObservableCollection<QRSummary> { first, second }, "history/QRSummaries.xml");
            SerializeHelper.SaveCollectionToIsolatedStorage(new ObservableCollection<QRSummary> { first }, "history/QRSummaries.xml");
            // A collection that cannot be written leaves the saved file as it was.
            SerializeHelper.SaveCollectionToIsolatedStorage(new ObservableCollection<QRSummary> { second, new UnknownSummary() }, "history/QRSummaries.xml");
            // Single proves the file holds only the one-entry save: the two-entry save was
            // replaced, and the failed save left no trace.
            var loaded = Assert.Single(SerializeHelper.LoadCollectionFromIsolatedStorage<QRSummary>("history/QRSummaries.xml"));

            Assert.Equal(("a.jpeg", "a.xml", "note", "TEL", "12/11/2026 10:00:00", "0101234567"),
                (loaded.JpegPath, loaded.XmlPath, loaded.Description, loaded.Type, loaded.DateTimeString, loaded.Summary));
        }

        /// <summary>
        /// A QRSummary subtype that adds nothing; it appears only in the collection whose save is
        /// expected to fail.
        /// </summary>
        public class UnknownSummary : QRSummary { }

        [Fact]
        public void TombStoningManagerRestoresWhatItPreservedAndDefaultsToText()
        {
            // The dictionary stands for a page's state, which tombstoning keeps while the app's
            // memory is dropped.
            var state = new Dictionary<string, object>();
            var content = new QRContent("a.jpeg", "note", "12/11/2026 10:00:00", BarcodeContent.ParseBarcode("WIFI:T:WPA;S:home;P:secret;;"));
            var textBox = new TextBox { Name = "textBox1", Text = "draft" };

            // App.CurrentQRCode is the key under which the content is kept and later looked up.
            TombStoningManager.PreserveState(state, content, App.CurrentQRCode);
            // The text box is passed itself, so the same box must be given when restoring.
            TombStoningManager.PreserveStringState(state, textBox);
            var restored = TombStoningManager.RestoreQRState(state, App.CurrentQRCode);
            // With nothing preserved, the restore still returns a content object, not null.
            var nothing = TombStoningManager.RestoreQRState(new Dictionary<string, object>(), App.CurrentQRCode);

            Assert.Equal(("a.jpeg", "note", "12/11/2026 10:00:00", BarcodeContent.BarcodeType.WIFI, "home", "secret"),
                (restored.ContentBitmap, restored.ContentDescription, restored.ContentDateTime, restored.Content.Type, restored.Content.Wifi.SSID, restored.Content.Wifi.Password));
            Assert.Equal("draft", TombStoningManager.RestoreStringState(state, textBox, string.Empty));
            // The default is a TEXT content with no bitmap path.
            Assert.Equal((BarcodeContent.BarcodeType.TEXT, null), (nothing.Content.Type, nothing.ContentBitmap));
        }

        /// <summary>
        /// Each converter is made through its parameterless constructor. StringShortenConverter
        /// keeps the first 15 characters and adds "...": "0123456789abcdefghij" becomes
        /// "0123456789abcde...". The first line "long enough first line" becomes "long enough
        /// fir...", and "short" stays as it is.
        /// </summary>
        [Theory]
        [InlineData(typeof(BarcodeTypeConverter), "VCARD", "contact")]
        [InlineData(typeof(BarcodeTypeConverter), "NONE", "")]
        [InlineData(typeof(GetDefaultAddNoteStringConverter), null, "add note")]
        [InlineData(typeof(GetDefaultAddNoteStringConverter), "the office", "the office")]
        [InlineData(typeof(StringShortenConverter), "0123456789abcdefghij", "0123456789abcde...")]
        [InlineData(typeof(StringShortenConverter), "long enough first line\nsecond", "long enough fir...")]
        [InlineData(typeof(StringShortenConverter), "short", "short")]
        [InlineData(typeof(ToLowerConverter), "QR Code", "qr code")]
        [InlineData(typeof(ToUpperConverter), "qr code", "QR CODE")]
        [InlineData(typeof(VisibilityConverter), "", Visibility.Collapsed)]
        [InlineData(typeof(VisibilityConverter), "note", Visibility.Visible)]
        [InlineData(typeof(InvertVisibilityConverter), "", Visibility.Visible)]
        [InlineData(typeof(InvertVisibilityConverter), "note", Visibility.Collapsed)]
        [InlineData(typeof(ImageConverter), "missing.jpeg", null)]
        public void ConvertersTurnValuesIntoWhatTheLayoutsShow(Type converter, object value, object shown)
        {
            // Every converter gets the same target type, no parameter and the invariant culture,
            // so only the value decides the result.
            Assert.Equal(shown, ((IValueConverter)Activator.CreateInstance(converter)).Convert(value, typeof(object), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void TimeConverterShowsTheScanTimeAndNowForWhatIsNoTime()
        {
            var converter = new TimeConverter();
            // "12/11/2026 10:05:00" is read month first, so the expected time is 11 December.
            var scanned = new DateTime(2026, 12, 11, 10, 5, 0);

            // The result uses the short date and time forms, so the expected string is built the
            // same way.
            Assert.Equal($"{scanned.ToShortDateString()} {scanned.ToShortTimeString()}", converter.Convert("12/11/2026 10:05:00", typeof(string), null, CultureInfo.InvariantCulture));
            // Only the date is compared, because the fallback time is taken from the clock during
            // the call.
            Assert.StartsWith(DateTime.Now.ToShortDateString(), (string)converter.Convert("no time", typeof(string), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void StringExtensionSplitsAtTheFirstDelimiterAndRemovesFragments()
        {
            // Splitting happens at the first ':', so the URL's own "://" stays in the value.
            Assert.Equal("http://example.com", "URL:http://example.com".RemoveHeader());
            Assert.Equal("URL", "URL:http://example.com".GetHeader());
            // With no ':' both GetHeader and RemoveHeader return the whole string.
            Assert.Equal("no header", "no header".GetHeader());
            Assert.Equal("no header", "no header".RemoveHeader());
            // Each occurrence of each listed string is removed.
            Assert.Equal("0101234567", "010-1234-567".RemoveStrings(new Collection<string> { "-" }));
        }

        /// <summary>
        /// The 3×2 source has rows [1 2 3] and [4 5 6]. Turning it 90° clockwise gives width 2 with
        /// rows [4 1], [5 2], [6 3]. 180° reverses the order, 270° gives [3 6], [2 5], [1 4], and
        /// 360° leaves it unchanged.
        /// </summary>
        [Theory]
        [InlineData(90, 2, new[] { 4, 1, 5, 2, 6, 3 })]
        [InlineData(180, 3, new[] { 6, 5, 4, 3, 2, 1 })]
        [InlineData(270, 2, new[] { 3, 6, 2, 5, 1, 4 })]
        [InlineData(360, 3, new[] { 1, 2, 3, 4, 5, 6 })]
        public void RotateTurnsTheBitmapClockwise(int angle, int width, int[] pixels)
        {
            var bitmap = new WriteableBitmap(3, 2);
            // Pixels are stored row by row, so this fills the top row with 1–3 and the bottom row
            // with 4–6.
            new[] { 1, 2, 3, 4, 5, 6 }.CopyTo(bitmap.Pixels, 0);

            var rotated = Utility.Rotate(bitmap, angle);

            // The width shows whether the sides were swapped.
            Assert.Equal(width, rotated.PixelWidth);
            Assert.Equal(pixels, rotated.Pixels);
        }

        [Fact]
        public void SimpleQRReaderReadsWhatSimpleQRWriterDrawsAndNothingElse()
        {
            var written = new List<WriteableBitmap>();
            var read = new List<string>();
            var writer = new SimpleQRWriter();
            var reader = new SimpleQRReader();
            // The handlers only collect results, and the assertions run right after the calls, so
            // the test expects the completed events to have fired by the time each Async call
            // returns.
            writer.QRWriteCompleted += (sender, e) => written.Add(e.ResultWriteableBitmap);
            reader.QRReadCompleted += (sender, e) => read.Add(e.ResultString);

            writer.QRWriteAsync("WIFI:T:WPA;S:home;P:secret;;");
            // A blank 640×480 bitmap holds no code, so it must add nothing to read.
            reader.QRReadAsync(new WriteableBitmap(640, 480));
            // Single also checks that the write raised exactly one result.
            reader.QRReadAsync(Assert.Single(written));

            Assert.Equal("WIFI:T:WPA;S:home;P:secret;;", Assert.Single(read));
            // Writing an empty string throws instead of drawing a blank code.
            Assert.ThrowsAny<Exception>(() => writer.QRWriteAsync(string.Empty));
        }
    }
}
