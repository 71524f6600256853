// Stand-in for Silverlight's controls, data binding, media, animation, navigation and shapes on the phone:
// the element types that the QR Code app's layouts and pages use, holding their values and drawing nothing.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<UIElement>
    {
        readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            owner.Adopt(item);
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }

        public UIElementCollection Children { get; }
        internal override IEnumerable<FrameworkElement> Kids => Children.OfType<FrameworkElement>();
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class Canvas : Panel { }

    public class Border : FrameworkElement
    {
        UIElement child;

        public UIElement Child { get => child; set { child = value; Adopt(value); } }
        internal override IEnumerable<FrameworkElement> Kids => Child is FrameworkElement element ? new[] { element } : base.Kids;
    }

    public class UserControl : FrameworkElement
    {
        UIElement content;

        public UIElement Content { get => content; set { content = value; Adopt(value); } }
        internal override IEnumerable<FrameworkElement> Kids => Content is FrameworkElement element ? new[] { element } : base.Kids;
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class CheckBox : ContentControl
    {
        public bool? IsChecked { get; set; } = false;
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
        public int SelectionStart { get; set; }

        /// <summary>
        /// Focus always returns true and moves nothing here, whereas Silverlight's returns false
        /// when the box cannot take focus.
        /// </summary>
        public bool Focus() => true;
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public enum SelectionMode { Single, Multiple }

    // Builds one tree per item from ItemTemplate, with the item as its DataContext.
    public class ListBox : FrameworkElement
    {
        IEnumerable itemsSource;
        DataTemplate itemTemplate;
        internal readonly List<object> Items = new List<object>();
        internal readonly List<FrameworkElement> ItemRoots = new List<FrameworkElement>();

        /// <summary>
        /// Items are copied only when ItemsSource or ItemTemplate is set, so later changes to an
        /// ObservableCollection are not followed as they are by Silverlight's ListBox.
        /// </summary>
        public IEnumerable ItemsSource { get => itemsSource; set { itemsSource = value; Build(); } }
        public DataTemplate ItemTemplate { get => itemTemplate; set { itemTemplate = value; Build(); } }
        public SelectionMode SelectionMode { get; set; }
        public IList SelectedItems { get; } = new List<object>();

        public int SelectedIndex
        {
            get => SelectedItems.Count == 0 ? -1 : Items.IndexOf(SelectedItems[0]);
            set { SelectedItems.Clear(); if (value >= 0) SelectedItems.Add(Items[value]); }
        }

        internal override IEnumerable<FrameworkElement> Kids => ItemRoots;

        internal void Select(FrameworkElement itemRoot)
        {
            var item = Items[ItemRoots.IndexOf(itemRoot)];
            if (SelectionMode == SelectionMode.Single) SelectedItems.Clear();
            if (SelectedItems.Contains(item)) SelectedItems.Remove(item); else SelectedItems.Add(item);
        }

        void Build()
        {
            Items.Clear();
            ItemRoots.Clear();
            if (itemsSource != null) Items.AddRange(itemsSource.Cast<object>());
            foreach (var gone in SelectedItems.Cast<object>().Where(item => !Items.Contains(item)).ToList()) SelectedItems.Remove(gone);
            if (itemTemplate == null) return;
            foreach (var item in Items)
            {
                var root = (FrameworkElement)itemTemplate.LoadContent();
                Adopt(root);
                root.DataContext = item;
                ItemRoots.Add(root);
            }
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    // Reads Path (dotted, instance or static properties) from Source or the element's DataContext.
    public class Binding
    {
        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object Source { get; set; }

        internal void Apply(FrameworkElement target, PropertyInfo property)
        {
            var value = Source ?? target.DataContext;
            if (value == null) return;
            foreach (var name in (Path ?? string.Empty).Split('.', StringSplitOptions.RemoveEmptyEntries))
            {
                // A step that names no property makes GetProperty return null and this line throw,
                // whereas a Silverlight binding fails silently.
                value = value?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(value);
            }
            // The converter gets a null parameter, as this Binding has no ConverterParameter.
            if (Converter != null) value = Converter.Convert(value, property.PropertyType, null, CultureInfo.CurrentCulture);
            property.SetValue(target, value);
        }
    }
}

namespace System.Windows.Media
{
    public class ImageSource : DependencyObject { }

    public class SolidColorBrush : DependencyObject { }

    public class Transform : DependencyObject { }

    public class CompositeTransform : Transform { }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        /// <summary>
        /// Begin and Stop do nothing, so no animated value ever changes, unlike Silverlight.
        /// </summary>
        public void Begin() { }
        public void Stop() { }
    }
}

namespace System.Windows.Shapes
{
    public class Path : FrameworkElement { }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    // What a page reaches its frame through.
    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) { this.frame = frame; }

        public bool CanGoBack => frame.CanGoBack;
        public void Navigate(Uri source) => frame.Navigate(source);
        public void GoBack() => frame.GoBack();
    }
}
