// Stand-in for the Windows Runtime: what LoadComponent does with a page's XAML. Elements are built,
// x:Names registered, plain attribute values set and event attributes hooked; bindings and other
// {...} markup are left to the renderer, which does not exist here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml
{
    internal static class XamlLoader
    {
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static void Load(object component, Uri resourceLocator)
        {
            var root = XDocument.Load(AppPackage.PathOf(resourceLocator)).Root;
            var names = new Dictionary<string, object>();
            Build(component, root, component, names);
            var element = component as FrameworkElement;
            if (element != null)
                element.SetNameScope(names);
        }

        private static void Build(object target, XElement element, object component, Dictionary<string, object> names)
        {
            foreach (var attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                    continue;
                var name = attribute.Name.LocalName;
                if (name == "Name" && (attribute.Name.Namespace == Xaml || attribute.Name.Namespace == XNamespace.None))
                {
                    // A repeated x:Name here just replaces the earlier entry, whereas the Windows
                    // XAML parser rejects a duplicate name within one name scope.
                    names[attribute.Value] = target;
                    SetProperty(target, "Name", attribute.Value);
                }
                else if (attribute.Name.Namespace == XNamespace.None && !name.Contains(".") && !attribute.Value.StartsWith("{"))
                {
                    var eventInfo = target.GetType().GetEvent(name);
                    if (eventInfo != null)
                        Hook(target, eventInfo, component, attribute.Value);
                    else
                        SetProperty(target, name, attribute.Value);
                }
            }

            foreach (var child in element.Elements())
            {
                // Property elements (Grid.RowDefinitions, Page.Resources) and templates are the
                // renderer's.
                if (child.Name.LocalName.Contains("."))
                    continue;
                var instance = Create(child.Name);
                if (!(instance is DataTemplate))
                    Build(instance, child, component, names);
                AddChild(target, instance);
            }
        }

        private static object Create(XName name)
        {
            var typeName = name.Namespace == Presentation
                ? null
                : name.NamespaceName.Replace("using:", "") + "." + name.LocalName;
            if (typeName != null)
            {
                var provider = Application.Current as IXamlMetadataProvider;
                var xamlType = provider == null ? null : provider.GetXamlType(typeName);
                if (xamlType != null)
                    return xamlType.ActivateInstance();
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                if (type != null)
                    return Activator.CreateInstance(type);
            }
            else
            {
                foreach (var ns in new[] { "Windows.UI.Xaml.Controls.", "Windows.UI.Xaml." })
                {
                    var type = typeof(XamlLoader).Assembly.GetType(ns + name.LocalName);
                    if (type != null)
                        return Activator.CreateInstance(type);
                }
            }
            throw new InvalidOperationException("Unknown XAML type " + name);
        }

        private static void AddChild(object parent, object child)
        {
            if (parent is Panel)
                ((Panel)parent).Children.Add((UIElement)child);
            else if (parent is ContentControl)
                ((ContentControl)parent).Content = child;
            else if (parent is UserControl)
                ((UserControl)parent).Content = (UIElement)child;
        }

        private static void SetProperty(object target, string name, string value)
        {
            var property = target.GetType().GetProperty(name);
            // An attribute that names no writable property is skipped silently in this stub,
            // whereas the Windows XAML parser reports an unknown member as a parse error.
            if (property == null || !property.CanWrite)
                return;
            var type = property.PropertyType;
            object converted;
            if (type == typeof(object) || type == typeof(string))
                converted = value;
            else if (type.IsEnum)
                converted = Enum.Parse(type, value);
            else if (type == typeof(Thickness))
            {
                var parts = value.Split(',').Select(p => double.Parse(p, global::System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                converted = parts.Length == 1
                    ? new Thickness(parts[0], parts[0], parts[0], parts[0])
                    : parts.Length == 2 ? new Thickness(parts[0], parts[1], parts[0], parts[1]) : new Thickness(parts[0], parts[1], parts[2], parts[3]);
            }
            else
            {
                var converter = TypeDescriptor.GetConverter(type);
                if (!converter.CanConvertFrom(typeof(string)))
                    return;
                converted = converter.ConvertFromInvariantString(value);
            }
            property.SetValue(target, converted);
        }

        private static void Hook(object target, EventInfo eventInfo, object component, string methodName)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                throw new InvalidOperationException("No handler " + methodName + " on " + component.GetType());
            eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, method));
        }
    }

    /// <summary>The app's package: ms-appx:/// is the folder the app runs from.</summary>
    internal static class AppPackage
    {
        public static string PathOf(Uri uri)
        {
            var relative = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
            return global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relative);
        }
    }
}
