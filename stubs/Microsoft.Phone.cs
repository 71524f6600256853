// Stand-in for the phone's own libraries (Microsoft.Phone, Microsoft.Phone.Media.Extended and the phone
// toolkit's gestures): pages and the frame with its back stack, the application bar, the app's lifetime
// service, launchers and choosers (printed, a chosen photo read from CHOSEN_PHOTO), the camera (frames read
// from CAMERA_IMAGE) and network information, with only the members that the QR Code app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        public ApplicationBar ApplicationBar { get; set; }
        public IDictionary<string, object> State { get; } = new Dictionary<string, object>();
        public NavigationService NavigationService => ((PhoneApplicationFrame)Application.Current.RootVisual).NavigationService;

        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }

        internal void NavigatedTo() => OnNavigatedTo(new NavigationEventArgs());
        internal void NavigatedFrom() => OnNavigatedFrom(new NavigationEventArgs());
    }

    // Shows one page at a time; each page on the back stack keeps its instance and its State.
    public class PhoneApplicationFrame : FrameworkElement
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame() { NavigationService = new NavigationService(this); }

        public NavigationService NavigationService { get; }
        public PhoneApplicationPage Content { get; private set; }
        public bool CanGoBack => backStack.Count > 0;

        // Makes the page whose XAML the uri names, of its x:Class in the app's assembly.
        public void Navigate(Uri source)
        {
            // Navigation finishes before Navigate returns here, whereas the phone's frame
            // navigates asynchronously and its Navigate returns a bool.
            var assembly = Application.Current.GetType().Assembly;
            var xaml = Xaml.Read(assembly, source.OriginalString.TrimStart('/'));
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType((string)xaml.Attribute(XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml"))));
            if (Content != null) backStack.Push(Content);
            Show(page);
        }

        public void GoBack() => Show(backStack.Pop());

        void Show(PhoneApplicationPage page)
        {
            Content?.NavigatedFrom();
            Content = page;
            page.NavigatedTo();
            page.RaiseLoaded();
            PhoneHost.Phone.Changed = true;
        }
    }

    public static class GestureService
    {
        static readonly ConditionalWeakTable<DependencyObject, GestureListener> listeners = new ConditionalWeakTable<DependencyObject, GestureListener>();

        /// <summary>
        /// When no listener is set, this returns null, unlike the toolkit's GestureService, which
        /// creates and attaches a new GestureListener.
        /// </summary>
        public static GestureListener GetGestureListener(DependencyObject obj) => listeners.TryGetValue(obj, out var listener) ? listener : null;
        public static void SetGestureListener(DependencyObject obj, GestureListener value) => listeners.AddOrUpdate(obj, value);
    }

    public class GestureListener
    {
        public event EventHandler<GestureEventArgs> Tap;

        internal void RaiseTap(object sender) => Tap?.Invoke(sender, new GestureEventArgs());
    }

    public class GestureEventArgs : EventArgs { }
}

namespace Microsoft.Phone.Shell
{
    public class ApplicationBar
    {
        public List<ApplicationBarIconButton> Buttons { get; } = new List<ApplicationBarIconButton>();
        public List<ApplicationBarMenuItem> MenuItems { get; } = new List<ApplicationBarMenuItem>();
    }

    public class ApplicationBarMenuItem
    {
        public ApplicationBarMenuItem() { }
        public ApplicationBarMenuItem(string text) { Text = text; }

        public string Text { get; set; }
        public event EventHandler Click;

        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public ApplicationBarIconButton() { }
        public ApplicationBarIconButton(Uri iconUri) { IconUri = iconUri; }

        public Uri IconUri { get; set; }
    }

    // Declared among App.xaml's lifetime objects, it becomes Current.
    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }

        public static PhoneApplicationService Current { get; private set; }
        public event EventHandler Closing;
        // This host never sends the app to the background: its tasks only print.
        public event EventHandler Deactivated { add { } remove { } }

        internal void RaiseClosing() => Closing?.Invoke(this, EventArgs.Empty);
    }
}

namespace Microsoft.Phone.Tasks
{
    public class PhoneCallTask
    {
        public string PhoneNumber { get; set; }
        public void Show() => Console.WriteLine($"PhoneCallTask PhoneNumber={PhoneNumber}");
    }

    public class SmsComposeTask
    {
        public string To { get; set; }
        public string Body { get; set; }
        public void Show() => Console.WriteLine($"SmsComposeTask To={To} Body={Body}");
    }

    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Body { get; set; }
        public void Show() => Console.WriteLine($"EmailComposeTask To={To} Body={Body}");
    }

    public class WebBrowserTask
    {
        public string URL { get; set; }
        public void Show() => Console.WriteLine($"WebBrowserTask URL={URL}");
    }

    public enum MarketplaceContentType { Applications, Music }

    public class MarketplaceDetailTask
    {
        public MarketplaceContentType ContentType { get; set; }
        public string ContentIdentifier { get; set; }
        public void Show() => Console.WriteLine($"MarketplaceDetailTask ContentType={ContentType} ContentIdentifier={ContentIdentifier}");
    }

    /// <summary>
    /// This PhotoResult has no TaskResult, unlike the phone's, so a cancelled choice shows only as
    /// a null ChosenPhoto.
    /// </summary>
    public class PhotoResult : EventArgs
    {
        public Exception Error { get; internal set; }
        public Stream ChosenPhoto { get; internal set; }
        public string OriginalFileName { get; internal set; }
    }

    // The user picks the picture that CHOSEN_PHOTO names; with none, the user cancels.
    public class PhotoChooserTask
    {
        public bool ShowCamera { get; set; }
        public event EventHandler<PhotoResult> Completed;

        public void Show()
        {
            var path = Environment.GetEnvironmentVariable("CHOSEN_PHOTO");
            var result = string.IsNullOrEmpty(path) ? new PhotoResult() : new PhotoResult { ChosenPhoto = File.OpenRead(path), OriginalFileName = path };
            Dispatcher.Main.BeginInvoke(() => Completed?.Invoke(this, result));
        }
    }
}

namespace Microsoft.Phone
{
    public enum FlashMode { Off, On, Auto }

    // Frames come about 30 a second from the picture that CAMERA_IMAGE names, scaled to fit; else black.
    public class PhotoCamera : IDisposable
    {
        static readonly List<PhotoCamera> open = new List<PhotoCamera>();
        volatile bool disposed;

        public PhotoCamera() { lock (open) open.Add(this); }

        public event EventHandler Initialized;
        /// <summary>
        /// FlashMode is only stored, and no frame depends on it.
        /// </summary>
        public FlashMode FlashMode { get; set; }

        /// <summary>
        /// Focus and CancelFocus do nothing here, and there is no AutoFocusCompleted event, whereas
        /// the phone's camera focuses and raises that event.
        /// </summary>
        public void Focus() { }
        public void CancelFocus() { }

        public void GetCurrentFrame(WriteableBitmap frame)
        {
            Thread.Sleep(33);
            ObjectDisposedException.ThrowIf(disposed, this);
            Array.Clear(frame.Pixels);
            var path = Environment.GetEnvironmentVariable("CAMERA_IMAGE");
            if (string.IsNullOrEmpty(path)) return;
            var picture = new BitmapImage();
            using (var stream = File.OpenRead(path)) picture.SetSource(stream);
            var scale = Math.Min((double)frame.PixelWidth / picture.PixelWidth, (double)frame.PixelHeight / picture.PixelHeight);
            int width = (int)(picture.PixelWidth * scale), height = (int)(picture.PixelHeight * scale);
            int left = (frame.PixelWidth - width) / 2, top = (frame.PixelHeight - height) / 2;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    frame.Pixels[(top + y) * frame.PixelWidth + left + x] = picture.Argb[(int)(y / scale) * picture.PixelWidth + (int)(x / scale)];
                }
            }
        }

        public void Dispose()
        {
            disposed = true;
            lock (open) open.Remove(this);
        }

        internal void Start() => new Thread(() => Initialized?.Invoke(this, EventArgs.Empty)) { IsBackground = true }.Start();

        internal static void StopAll()
        {
            lock (open) foreach (var camera in open.ToList()) camera.Dispose();
        }
    }

    public class CameraVisualizer : FrameworkElement
    {
        public void SetSource(PhotoCamera camera) => camera.Start();
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceType { None, Ethernet, Wireless80211 }

    // This machine's kind of network, as the phone reports its own.
    public static class NetworkInterface
    {
        public static NetworkInterfaceType NetworkInterfaceType
        {
            get
            {
                var up = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up
                        && n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                    .ToList();
                if (up.Any(n => n.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)) return NetworkInterfaceType.Wireless80211;
                return up.Count > 0 ? NetworkInterfaceType.Ethernet : NetworkInterfaceType.None;
            }
        }
    }
}
