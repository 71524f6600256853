// The phone's screen and input, part of the phone host stand-in, for the example and the tests: it runs the
// UI queue on the calling thread, prints the page after each navigation and input once the queue is empty,
// and hands in a tap, a click on a button or an application-bar item, and the Back key.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public static class Phone
    {
        internal static bool Changed;
        internal static bool Terminated;

        public static PhoneApplicationFrame Frame => (PhoneApplicationFrame)Application.Current.RootVisual;
        public static PhoneApplicationPage Page => Frame.Content;

        // Runs the UI queue until `until` holds (without one, until the queue is empty); false when
        // `seconds` pass first or the app has ended.
        public static bool Run(Func<bool> until = null, double seconds = 0)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                while (Dispatcher.Main.Queue.TryDequeue(out var action)) action();
                if (Changed && Page != null) Print();
                Changed = false;
                if (until == null || until()) return true;
                if (Terminated || DateTime.UtcNow >= end) return false;
                Thread.Sleep(5);
            }
        }

        // A tap on the first text the page shows that reads `text`.
        public static void Tap(string text) =>
            Tap(Find(Page, e => e is TextBlock block && block.Text == text) ?? throw new InvalidOperationException($"the page shows no \"{text}\""));

        // Selects the list item the element stands in, as a ListBox does, then raises Tap on the nearest
        // GestureListener at or above it, with the element that holds the listener as sender.
        public static void Tap(FrameworkElement element)
        {
            for (var e = element; e.Parent != null; e = e.Parent)
            {
                if (e.Parent is ListBox list) { list.Select(e); break; }
            }
            for (var e = element; e != null; e = e.Parent)
            {
                var listener = GestureService.GetGestureListener(e);
                if (listener != null) { listener.RaiseTap(e); break; }
            }
            Input();
        }

        // A click on the application-bar button or menu item, or else the button, that reads `text`.
        public static void Click(string text)
        {
            var bar = Page.ApplicationBar;
            var item = bar?.Buttons.Concat<ApplicationBarMenuItem>(bar.MenuItems).FirstOrDefault(i => i.Text == text);
            if (item != null) item.RaiseClick();
            else ((Button)Find(Page, e => e is Button button && Equals(button.Content, text)) ?? throw new InvalidOperationException($"the page has no \"{text}\" to click")).RaiseClick();
            Input();
        }

        // The Back key: the previous page, or the app ends when there is none.
        public static void Back()
        {
            if (Frame.CanGoBack) Frame.GoBack();
            else Application.Current.Terminate();
            Input();
        }

        static void Input()
        {
            Changed = true;
            Run();
        }

        static FrameworkElement Find(FrameworkElement element, Func<FrameworkElement, bool> match)
        {
            if (element.Visibility == Visibility.Collapsed) return null;
            if (match(element)) return element;
            return element.Kids.Select(kid => Find(kid, match)).FirstOrDefault(found => found != null);
        }

        static void Print()
        {
            var lines = new List<string> { $"=== {Page.GetType().Name} ===" };
            Show(Page, lines);
            if (Page.ApplicationBar != null)
            {
                lines.Add(string.Join(" ", Page.ApplicationBar.Buttons.Select(b => $"({b.Text})").Concat(Page.ApplicationBar.MenuItems.Select(m => $"... {m.Text}"))));
            }
            Console.WriteLine(string.Join(Environment.NewLine, lines));
        }

        // Texts in tree order, Collapsed parts left out, each picture with its size, one line per list item.
        static void Show(FrameworkElement element, List<string> lines)
        {
            if (element.Visibility == Visibility.Collapsed) return;
            switch (element)
            {
                case TextBlock block when !string.IsNullOrEmpty(block.Text): lines.Add(block.Text); break;
                case TextBox box: lines.Add($"[{box.Text}]"); break;
                case CheckBox box: lines.Add(box.IsChecked == true ? "[x]" : "[ ]"); break;
                case Button button: lines.Add($"[{button.Content}]"); break;
                case Image { Source: BitmapSource picture }: lines.Add($"(picture {picture.PixelWidth}x{picture.PixelHeight})"); break;
                case ListBox list:
                    for (int i = 0; i < list.ItemRoots.Count; i++)
                    {
                        var item = new List<string>();
                        Show(list.ItemRoots[i], item);
                        lines.Add((list.SelectedItems.Contains(list.Items[i]) ? "* " : "- ") + string.Join(" | ", item));
                    }
                    return;
            }
            foreach (var kid in element.Kids) Show(kid, lines);
        }
    }
}
