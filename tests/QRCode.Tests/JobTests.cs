/*
 * Drives the whole app through its pages with the phone host, one test per job: a camera scan or a
 * chosen photo, launching tasks from result items, sharing, saving a QR picture, editing notes,
 * browsing and deleting history, and surviving tombstoning and a restart. Each test checks the
 * printed screen, the summaries in memory, and the files in isolated storage or the media library.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Controls;
using PhoneHost;
using QRCode.Classes;
using QRCode.Pages;
using StbImageSharp;
using Xunit;

namespace QRCode.Tests
{
    // One test a job, driving the app through its pages as the phone does.
    public class JobTests : PhoneTest
    {
        /// <summary>
        /// Two-part content: the result page splits it into a website item and a text item, and the
        /// shared text gives each its own label line.
        /// </summary>
        const string UrlAndText = "http://example.com/qrcode Scanned with QR Code";
        /// <summary>
        /// One contact entry with phone, e-mail and web fields, so four Theory rows tap different
        /// items of the same result.
        /// </summary>
        const string MeCard = "MECARD:N:Kim;TEL:0101234567;EMAIL:kim@example.com;URL:http://example.com;;";

        [Fact]
        public void StartOpensTheReadingPageWithTheToastAndItsButtons()
        {
            Start();

            Assert.IsType<ReadingPage>(Phone.Page);
            // The printout is compared exactly: the page name line, then the toast's two texts,
            // then the application-bar buttons in parentheses.
            Assert.Equal("=== ReadingPage ===\nnow scanning...\npoint the camera at a qr code\n(open) (history)\n", Shown);
        }

        [Fact]
        public void AScanWithTheCameraShowsTheItemsAndSavesTheScan()
        {
            Scan(UrlAndText);

            // Show prints each Image with its pixel size, so this checks that the scanned frame
            // was kept at 640x480.
            Assert.Contains("web\n(picture 640x480)\n", Shown);
            Assert.Contains("- view website | http://example.com/qrcode\n- text content | Scanned with QR Code\n", Shown);
            // Exactly one summary must exist; its XmlPath must load back the full content, and its
            // JpegPath must name a file in isolated storage.
            var summary = Assert.Single(App.QRSummaries);
            Assert.Equal(("URL", "http://example.com/qrcode"), (summary.Type, summary.Summary));
            Assert.Equal(UrlAndText, QRContent.Load(summary.XmlPath).Content.OriginalString);
            using (var store = IsolatedStorageFile.GetUserStoreForApplication()) Assert.True(store.FileExists(summary.JpegPath));
        }

        [Fact]
        public void APhotoWithAQRCodeShowsItsResult()
        {
            Environment.SetEnvironmentVariable("CHOSEN_PHOTO", QRPicture("TEL:0101234567"));
            Start();

            Phone.Click("open");

            // The result arrives through the UI queue, so the queue is run for up to 5 seconds
            // until the result page shows.
            Assert.True(Phone.Run(() => Phone.Page is ResultPage_ListBox, 5));
            Assert.Contains("(picture 300x300)\n", Shown);
            Assert.Contains("- call mobile | 0101234567\n", Shown);
            Assert.Equal("TEL", Assert.Single(App.QRSummaries).Type);
        }

        [Fact]
        public void APhotoWithoutAQRCodeIsRefusedAndNoPhotoChangesNothing()
        {
            Start();

            // This first open comes before CHOSEN_PHOTO is set here, and it must leave the reading
            // page and the history unchanged.
            Phone.Click("open");
            Environment.SetEnvironmentVariable("CHOSEN_PHOTO", QRPicture(null));
            Phone.Click("open");

            // Splitting the whole screen log at each MessageBox and requiring exactly one matching
            // piece checks that the refusal, with an empty caption, appeared only once.
            Assert.Single(Screen.ToString().Split("MessageBox"), text => text.StartsWith(" [] no qr code was found in this picture"));
            Assert.IsType<ReadingPage>(Phone.Page);
            Assert.Empty(App.QRSummaries);
        }

        /// <summary>
        /// Each row gives the content, the result item to tap and the exact lines the launch
        /// prints; rows that ask first show the box, which the host answers OK.
        /// </summary>
        [Theory]
        [InlineData("TEL:0101234567", "call mobile", "PhoneCallTask PhoneNumber=0101234567\nVibrate 500 ms")]
        [InlineData("SMSTO:0101234567:hello", "text mobile", "MessageBox [phone] text 0101234567?\nSmsComposeTask To=0101234567 Body=hello")]
        [InlineData("MMSTO:0101234567:hi", "text content", "SmsComposeTask To=0101234567 Body=hi")]
        [InlineData("MAILTO:me@example.com", "send e-mail", "MessageBox [e-mail] send me@example.com?\nEmailComposeTask To=me@example.com Body=")]
        [InlineData(UrlAndText, "view website", "MessageBox [web] go to http://example.com/qrcode?\nWebBrowserTask URL=http://example.com/qrcode")]
        [InlineData("youtube://www.YouTube.com/watch?v=abc", "view video", "WebBrowserTask URL=http://www.youtube.com/watch?v=abc")]
        [InlineData("zune://navigate/?appID=1234", "zune application", "MessageBox [marketplace] go to\nMarketplaceDetailTask ContentType=Applications ContentIdentifier=1234")]
        [InlineData("http://social.zune.net/redirect?type=album&id=abc", "zune music", "WebBrowserTask URL=http://social.zune.net/External/LaunchZuneProtocol.aspx?pathuri=navigate?albumid=abc")]
        [InlineData(MeCard, "call mobile", "PhoneCallTask PhoneNumber=0101234567")]
        [InlineData(MeCard, "text mobile", "SmsComposeTask To=0101234567 Body=")]
        [InlineData(MeCard, "send e-mail", "EmailComposeTask To=kim@example.com Body=")]
        [InlineData(MeCard, "view website", "WebBrowserTask URL=http://example.com")]
        public void ATapOnAResultItemLaunchesItsTask(string content, string item, string launched)
        {
            ShowResult(content);

            Phone.Tap(item);

            // Only containment is checked, so other output may surround it, but the expected lines
            // must be adjacent and end a line.
            Assert.Contains(launched + "\n", Screen.ToString());
        }

        [Fact]
        public void ShareSendsTheReadableTextByMessageAndByEMail()
        {
            ShowResult(UrlAndText);

            // Each tap prints a compose task whose body is the readable text, one label-and-value
            // line per item.
            Phone.Click("share");
            Phone.Tap("send message");
            Phone.Tap("send e-mail");

            const string readable = "web : http://example.com/qrcode\ntext : Scanned with QR Code";
            Assert.Contains("SmsComposeTask To= Body=" + readable + "\n", Screen.ToString());
            Assert.Contains("EmailComposeTask To= Body=" + readable + "\n", Screen.ToString());
        }

        [Fact]
        public void SavePicturePutsAQRCodeOfTheScanIntoTheMediaLibrary()
        {
            ShowResult(UrlAndText);

            Phone.Click("save picture");

            Assert.Contains("MessageBox [] the picture was saved\n", Screen.ToString());
            // The saved file is read back as greyscale and decoded with ZXing.Net, so the picture
            // must carry the full content.
            var picture = ImageResult.FromMemory(File.ReadAllBytes(Assert.Single(Directory.GetFiles(MediaLibrary))), ColorComponents.Grey);
            var luminance = new ZXing.RGBLuminanceSource(picture.Data, picture.Width, picture.Height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8);
            Assert.Equal(UrlAndText, new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(luminance))).Text);
        }

        [Fact]
        public void SavePictureOfEmptyContentFails()
        {
            // Empty content gives no picture: the failure box shows and the media library folder
            // is never created.
            ShowResult(string.Empty);

            Phone.Click("save picture");

            Assert.Contains("MessageBox [] the picture could not be saved\n", Screen.ToString());
            Assert.False(Directory.Exists(MediaLibrary));
        }

        [Fact]
        public void ANoteIsEditedAndKeptOnTheResultPageAndInTheHistory()
        {
            Scan("TEL:0101234567");

            Phone.Tap("add note");
            Assert.StartsWith("=== DescriptionEditPage ===\nadd note\n[]\n", Shown);
            ((TextBox)Phone.Page.FindName("textBox1")).Text = "the office";
            Phone.Click("save");

            // After saving, the note shows on the result page and the item becomes edit note; the
            // note is kept both in memory and in QRSummaries.xml.
            Assert.Contains("\nthe office\n[edit note]\n", Shown);
            Assert.Equal("the office", Assert.Single(App.QRSummaries).Description);
            Assert.Equal("the office", Assert.Single(SerializeHelper.LoadCollectionFromIsolatedStorage<QRSummary>("QRSummaries.xml")).Description);
            Phone.Click("edit note");
            Assert.StartsWith("=== DescriptionEditPage ===\nedit note\n[the office]\n", Shown);

            // The app is tombstoned while the note is edited; on return the draft is kept.
            ((TextBox)Phone.Page.FindName("textBox1")).Text = "the lab";
            // The draft typed before tombstoning must come back in the text box, rather than the
            // saved note.
            Tombstone();
            Assert.StartsWith("=== DescriptionEditPage ===\nedit note\n[the lab]\n", Shown);
            Phone.Click("save");
            Assert.Equal("the lab", Assert.Single(App.QRSummaries).Description);
        }

        [Fact]
        public void ATapOnAHistoryEntryOpensItsResult()
        {
            Seed(("12/11/2026 10:00:00", "TEL:0101234567"));
            Start();

            Phone.Click("history");
            // History prints one line per entry, prefixed "- " while unselected, with the delete
            // button on the bar.
            Assert.Equal("=== HistoryPage ===\nQR CODE\nhistory\n- 12/11/2026 10:00:00\n(delete)\n", Shown);
            Phone.Tap("12/11/2026 10:00:00");

            Assert.IsType<ResultPage_ListBox>(Phone.Page);
            Assert.Contains("- call mobile | 0101234567\n", Shown);
        }

        [Fact]
        public void DeleteRemovesTheTappedEntriesWithTheirFilesAndCancelKeepsThem()
        {
            Seed(("12/11/2026 10:00:00", "TEL:0101234567"), ("12/11/2026 11:00:00", "MAILTO:me@example.com"));
            Start();
            Phone.Click("history");

            Phone.Click("delete");
            Phone.Tap("12/11/2026 10:00:00");
            // In delete mode each entry gains a check box; the tapped one shows "* [x]", and the
            // bar changes to done and cancel.
            Assert.Contains("* [x] | 12/11/2026 10:00:00\n- [ ] | 12/11/2026 11:00:00\n(done) (cancel)\n", Shown);
            Phone.Click("done");

            Assert.Contains("MessageBox [] deleted\n", Screen.ToString());
            Assert.Equal("12/11/2026 11:00:00", Assert.Single(App.QRSummaries).DateTimeString);
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Deleting the first entry must remove both its picture and its XML file and leave
                // the second entry's pair.
                Assert.Equal(new[] { false, false, true, true }, new[] { "SEED0.jpeg", "SEED0.xml", "SEED1.jpeg", "SEED1.xml" }.Select(store.FileExists));
            }

            Phone.Click("delete");
            Phone.Tap("12/11/2026 11:00:00");
            Phone.Click("cancel");

            Assert.Single(App.QRSummaries);
            Assert.EndsWith("12/11/2026 11:00:00\n(delete)\n", Shown);
        }

        [Fact]
        public void AResultPageWhoseContentWasLostRestoresItFromItsState()
        {
            ShowResult("TEL:0101234567");

            // After tombstoning, the page rebuilds the content from its saved state, so
            // App.QRContent and the printed items both return.
            Tombstone();

            Assert.Equal("TEL:0101234567", App.QRContent.Content.OriginalString);
            Assert.Contains("- call mobile | 0101234567\n", Shown);
        }

        [Fact]
        public void TheHistorySurvivesARestart()
        {
            Scan("TEL:0101234567");
            var scanned = Assert.Single(App.QRSummaries).DateTimeString;

            // The scan's entry must show again after the app ends and starts anew, under the same
            // time text.
            App.Terminate();
            Start();
            Phone.Click("history");

            Assert.Contains("- " + scanned + "\n", Shown);
        }
    }
}
