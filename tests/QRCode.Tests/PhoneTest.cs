using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using PhoneHost;
using QRCode.Classes;
using QRCode.Pages;
using StbImageWriteSharp;
using Xunit;

// App's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QRCode.Tests
{
    // Each test runs on a clean phone: empty isolated storage and media library, no camera picture and no
    // chosen photo. What the phone prints is kept in Screen.
    public abstract class PhoneTest : IDisposable
    {
        protected static readonly string Folder = Path.Combine(Path.GetTempPath(), "QRCode.Tests");
        protected static readonly string MediaLibrary = Path.Combine(Folder, "MediaLibrary");
        readonly TextWriter console = Console.Out;
        protected readonly StringWriter Screen = new StringWriter();
        protected App App;

        protected PhoneTest()
        {
            Console.SetOut(Screen);
            // The whole folder goes, so MediaLibrary does not exist until something is saved
            // there.
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MEDIA_LIBRARY", MediaLibrary);
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", null);
            Environment.SetEnvironmentVariable("CHOSEN_PHOTO", null);
            using (var store = IsolatedStorageFile.GetUserStoreForApplication()) store.Remove();
            // App.QRContent is static and would otherwise carry over from the previous test.
            App.QRContent = null;
        }

        public void Dispose()
        {
            // App is null in tests that never start the app.
            App?.Terminate();
            Console.SetOut(console);
        }

        // The last page the phone printed.
        protected string Shown => Screen.ToString().Substring(Screen.ToString().LastIndexOf("=== "));

        // The phone starts the app on its manifest's start page.
        protected void Start()
        {
            App = new App();
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties/WMAppManifest.xml"));
            // Single throws unless the manifest has exactly one DefaultTask; the leading slash
            // makes the page path rooted.
            App.RootFrame.Navigate(new Uri("/" + (string)manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage"), UriKind.Relative));
            Phone.Run();
        }

        // The phone leaves the app (here: for another page), drops its memory, and returns to the page with Back.
        protected void Tombstone()
        {
            App.RootFrame.Navigate(new Uri("/Pages/HistoryPage.xaml", UriKind.Relative));
            App.QRContent = null;
            Phone.Back();
        }

        protected void Scan(string text)
        {
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", QRPicture(text));
            Start();
            Assert.True(Phone.Run(() => Phone.Page is ResultPage_ListBox, 10), "no scan");
            // Cleared so that a later Start, such as a restart, does not scan again.
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", null);
        }

        // The result page of a content, as the history opens it.
        protected void ShowResult(string text)
        {
            App = new App();
            // Built directly, without a scan, so no summary is added to the history.
            App.QRContent = new QRContent("none.jpeg", string.Empty, "12/11/2026 10:00:00", BarcodeContent.ParseBarcode(text));
            App.RootFrame.Navigate(new Uri("/Pages/ResultPage_ListBox.xaml", UriKind.Relative));
            Phone.Run();
        }

        // Saved scans, as ReadingPage leaves them: SEED0.jpeg, SEED0.xml, ... and QRSummaries.xml.
        protected static void Seed(params (string DateTime, string Text)[] scans)
        {
            var summaries = new ObservableCollection<QRSummary>();
            for (int i = 0; i < scans.Length; i++)
            {
                var content = BarcodeContent.ParseBarcode(scans[i].Text);
                QRContent.Save(new QRContent($"SEED{i}.jpeg", string.Empty, scans[i].DateTime, content), $"SEED{i}.xml");
                // Each entry gets a real picture file, so a delete can be checked to remove it.
                Utility.SaveJpegToIsolatedStorage(new WriteableBitmap(4, 4), $"SEED{i}.jpeg");
                summaries.Add(new QRSummary($"SEED{i}.jpeg", $"SEED{i}.xml", string.Empty, content.Type.ToString(), scans[i].DateTime, scans[i].Text));
            }
            SerializeHelper.SaveCollectionToIsolatedStorage(summaries, "QRSummaries.xml");
        }

        // A PNG file of the QR code of `text` (or, for null, a blank picture).
        protected static string QRPicture(string text)
        {
            const int size = 300;
            // The matrix is size by size (300 x 300), which is the picture size the jobs expect.
            var matrix = text == null ? null : new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, size, size);
            var grey = new byte[size * size];
            // Index i is row-major: x = i % size, y = i / size, so i = 301 is (1, 1); set modules
            // are black (0).
            for (int i = 0; i < grey.Length; i++) grey[i] = matrix != null && matrix[i % size, i / size] ? (byte)0 : (byte)255;
            var path = Path.Combine(Folder, Guid.NewGuid() + ".png");
            using (var file = File.Create(path)) new ImageWriter().WritePng(grey, size, size, ColorComponents.Grey, file);
            return path;
        }
    }
}
