// The phone's part, and no more: it makes the App, opens the manifest's start page and drives the UI queue
// until the result page shows (exit 0) or 30 seconds pass without a QR read (exit 1).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PhoneHost;
using QRCode;
using QRCode.Pages;

var app = new App();
var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties/WMAppManifest.xml"));
var startPage = (string)manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage");
app.RootFrame.Navigate(new Uri("/" + startPage, UriKind.Relative));

if (!Phone.Run(() => app.RootFrame.Content is ResultPage_ListBox, 30))
{
    Console.WriteLine("No QR code was read in 30 seconds.");
    return 1;
}
app.Terminate();
return 0;
