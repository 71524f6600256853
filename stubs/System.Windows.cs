// Stand-in for the phone's Silverlight runtime (System.Windows): the application, the element tree,
// resources, templates, the message box and the UI queue, with only the members that the QR Code app
// calls. It draws nothing; PhoneHost.Phone prints what the screen would show.
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            PhoneHost.Phone.Terminated = false;
            Dispatcher.Main.Queue.Clear();
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public UIElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public static void LoadComponent(object component, Uri resourceLocator) => Xaml.Load(component, resourceLocator);

        // Ends the app as the phone does: Closing is raised, the camera stops and the host's loop ends.
        public void Terminate()
        {
            // The phone's own Application.Terminate does not raise Closing, but this stub raises
            // it before ending.
            PhoneApplicationService.Current?.RaiseClosing();
            Microsoft.Phone.PhotoCamera.StopAll();
            PhoneHost.Phone.Terminated = true;
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get => TryGetValue(key, out var value) ? value : null;
            set => base[key] = value;
        }
    }

    public class DependencyObject
    {
        public Dispatcher Dispatcher => Dispatcher.Main;
    }

    public enum Visibility { Visible, Collapsed }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public Transform RenderTransform { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        object dataContext;
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        internal readonly List<(PropertyInfo Property, Binding Binding)> Bindings = new List<(PropertyInfo, Binding)>();

        public string Name { get; set; }
        public object Tag { get; set; }
        public FrameworkElement Parent { get; internal set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public event RoutedEventHandler Loaded;

        // Inherited from the parents unless set here; bindings below follow it when it changes.
        public object DataContext
        {
            get => dataContext ?? Parent?.DataContext;
            set { dataContext = value; Refresh(); }
        }

        public object FindName(string name) => Names.TryGetValue(name, out var found) ? found : null;

        internal virtual IEnumerable<FrameworkElement> Kids => new FrameworkElement[0];

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

        internal void Refresh()
        {
            foreach (var (property, binding) in Bindings) binding.Apply(this, property);
            foreach (var kid in Kids) kid.Refresh();
        }

        internal void Adopt(UIElement kid)
        {
            if (kid is FrameworkElement element) element.Parent = this;
        }
    }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    // Keeps its XAML and builds a new tree from it at each LoadContent(), its events joined to the page.
    public class DataTemplate
    {
        internal XElement Xml;
        internal object Component;

        public DependencyObject LoadContent() => (DependencyObject)Xaml.Build(Xml, Component, new List<object> { Component });
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    // Prints the box and answers OK, as a user who confirms.
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, string.Empty, MessageBoxButton.OK);

        /// <summary>
        /// This returns at once without waiting, while the phone's MessageBox.Show blocks until the
        /// user picks a button and returns that choice.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine($"MessageBox [{caption}] {messageBoxText}");
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Threading
{
    // One first-in first-out queue, filled from any thread and run by the host on the one UI thread.
    public class Dispatcher
    {
        internal static readonly Dispatcher Main = new Dispatcher();
        internal readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();

        public void BeginInvoke(Action a) => Queue.Enqueue(a);
    }
}
