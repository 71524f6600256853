// Stand-in for Silverlight's XAML reader (what Application.LoadComponent does on the phone): it builds the
// XAML embedded in the app's assembly into its page or control, with names, resources, templates,
// bindings and events joined to the page's handlers. Attributes it has no property for are skipped.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] PresentationNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Media", "System.Windows.Media.Animation",
            "System.Windows.Media.Imaging", "System.Windows.Shapes",
        };

        // "/QRCode;component/Pages/HistoryPage.xaml" is the resource "Pages/HistoryPage.xaml" of the component's assembly.
        internal static void Load(object component, Uri uri)
        {
            var path = uri.OriginalString.Substring(uri.OriginalString.IndexOf(";component/") + ";component/".Length);
            Fill(component, Read(component.GetType().Assembly, path), component, new List<object>());
            (component as FrameworkElement)?.Refresh();
        }

        internal static XElement Read(Assembly assembly, string path)
        {
            using var stream = assembly.GetManifestResourceStream(path) ?? throw new InvalidOperationException("no XAML resource " + path);
            return XElement.Load(stream);
        }

        internal static object Build(XElement element, object component, List<object> parents)
        {
            var built = Activator.CreateInstance(TypeOf(element.Name));
            Fill(built, element, component, parents);
            return built;
        }

        static void Fill(object target, XElement element, object component, List<object> parents)
        {
            var type = target.GetType();
            parents.Add(target);
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name;
                // Attributes with a dot, such as Grid.Row, are dropped, so attached properties
                // written as attributes are never set, unlike Silverlight.
                if (attribute.IsNamespaceDeclaration || name == X + "Class" || name == X + "Key" || name.LocalName.Contains('.')) continue;
                if (name == X + "Name" || name == "Name")
                {
                    if (component is FrameworkElement scope) scope.Names[attribute.Value] = target;
                    if (target is FrameworkElement named) named.Name = attribute.Value;
                    continue;
                }
                var handler = type.GetEvent(name.LocalName);
                if (handler != null)
                {
                    var method = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, method));
                    continue;
                }
                var property = type.GetProperty(name.LocalName);
                if (property == null || !property.CanWrite) continue;
                var value = attribute.Value.StartsWith("{") ? Markup(attribute.Value, parents) : Convert(attribute.Value, property.PropertyType);
                if (value is Binding binding) ((FrameworkElement)target).Bindings.Add((property, binding));
                else property.SetValue(target, value);
            }
            if (target is DataTemplate template)
            {
                template.Xml = element.Elements().Single();
                template.Component = component;
            }
            else
            {
                foreach (var child in element.Elements()) FillChild(target, child, component, parents);
            }
            parents.RemoveAt(parents.Count - 1);
        }

        static void FillChild(object target, XElement child, object component, List<object> parents)
        {
            var dot = child.Name.LocalName.IndexOf('.');
            if (dot < 0)
            {
                var content = Build(child, component, parents);
                switch (target)
                {
                    case Panel panel: panel.Children.Add((UIElement)content); break;
                    case Border border: border.Child = (UIElement)content; break;
                    case UserControl control: control.Content = (UIElement)content; break;
                    case ContentControl control: control.Content = content; break;
                    default: throw new InvalidOperationException($"XAML: {target.GetType().Name} holds no {child.Name.LocalName}");
                }
                return;
            }
            // A property element: Owner.Property, attached where Owner is not the element's own type.
            var owner = TypeOf(child.Name.Namespace + child.Name.LocalName.Substring(0, dot));
            var propertyName = child.Name.LocalName.Substring(dot + 1);
            if (!owner.IsAssignableFrom(target.GetType()))
            {
                foreach (var value in child.Elements())
                {
                    owner.GetMethod("Set" + propertyName).Invoke(null, new[] { target, Build(value, component, parents) });
                }
                return;
            }
            var property = target.GetType().GetProperty(propertyName);
            if (property == null) return;
            foreach (var valueElement in child.Elements())
            {
                var value = Build(valueElement, component, parents);
                switch (property.GetValue(target))
                {
                    case IDictionary dictionary:
                        dictionary[(string)valueElement.Attribute(X + "Key") ?? (string)valueElement.Attribute(X + "Name")] = value;
                        break;
                    case IList list: list.Add(value); break;
                    default: property.SetValue(target, value); break;
                }
            }
        }

        // {StaticResource K}, or {Binding Path, Converter={StaticResource K}, Source={StaticResource K}}.
        static object Markup(string text, List<object> parents)
        {
            var body = text.Substring(1, text.Length - 2).Trim();
            var space = body.IndexOf(' ');
            var kind = space < 0 ? body : body.Substring(0, space);
            var arguments = space < 0 ? string.Empty : body.Substring(space + 1).Trim();
            // Every other markup extension becomes a Binding here, so {x:Null} does not give null
            // as it does in Silverlight.
            if (kind == "StaticResource") return Resource(arguments, parents);
            var binding = new Binding();
            foreach (var argument in SplitArguments(arguments))
            {
                var equals = argument.IndexOf('=');
                var key = equals < 0 ? "Path" : argument.Substring(0, equals).Trim();
                var value = equals < 0 ? argument : argument.Substring(equals + 1).Trim();
                if (key == "Path") binding.Path = value;
                else if (key == "Converter") binding.Converter = (IValueConverter)Markup(value, parents);
                else if (key == "Source") binding.Source = Markup(value, parents);
            }
            return binding;
        }

        static IEnumerable<string> SplitArguments(string arguments)
        {
            int depth = 0, start = 0;
            for (int i = 0; i <= arguments.Length; i++)
            {
                if (i == arguments.Length || (arguments[i] == ',' && depth == 0))
                {
                    var argument = arguments.Substring(start, i - start).Trim();
                    if (argument.Length > 0) yield return argument;
                    start = i + 1;
                }
                else if (arguments[i] == '{') depth++;
                else if (arguments[i] == '}') depth--;
            }
        }

        static object Resource(string key, List<object> parents)
        {
            for (int i = parents.Count - 1; i >= 0; i--)
            {
                if (parents[i] is FrameworkElement element && element.Resources.ContainsKey(key)) return element.Resources[key];
            }
            return Application.Current?.Resources[key];
        }

        static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Only enums, Uri, object and the types that Convert.ChangeType handles are converted.
            // Silverlight's type converters, such as brushes from colour text, are not applied,
            // and ChangeType throws for such a type.
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
            if (type == typeof(object)) return text;
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // The presentation namespace maps to Silverlight's own; clr-namespace:N;assembly=A maps to N.
        static Type TypeOf(XName name)
        {
            var namespaces = name.NamespaceName == Presentation
                ? PresentationNamespaces
                : new[] { name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0] };
            foreach (var ns in namespaces)
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var type = assembly.GetType(ns + "." + name.LocalName);
                    if (type != null) return type;
                }
            }
            throw new InvalidOperationException("XAML: no type " + name);
        }
    }
}
