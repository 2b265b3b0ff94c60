// Stands in for Silverlight's XAML loader behind Application.LoadComponent: reads the component's
// XAML from an embedded resource, builds the child elements, registers x:Name entries for FindName,
// sets attributes as properties and wires event attributes to the component's handlers.
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static void Load(object component, Uri resourceLocator)
        {
            // "/Assembly;component/Path.xaml"
            string location = resourceLocator.OriginalString.TrimStart('/');
            int split = location.IndexOf(";component/", StringComparison.Ordinal);
            string assemblyName = location.Substring(0, split);
            string resourceName = location.Substring(split + ";component/".Length);
            var assembly = component.GetType().Assembly.GetName().Name == assemblyName
                ? component.GetType().Assembly
                : Assembly.Load(assemblyName);
            var stream = assembly.GetManifestResourceStream(resourceName);
            if (stream == null)
            {
                throw new InvalidOperationException("XAML resource not found: " + resourceLocator);
            }
            XElement root;
            using (stream)
            {
                root = XDocument.Load(stream).Root;
            }
            var scope = component as FrameworkElement;
            Apply(component, root, component, scope);
        }

        static void Apply(object element, XElement xml, object component, FrameworkElement scope)
        {
            foreach (var attribute in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name.Namespace == X)
                {
                    if (name == "Name")
                    {
                        SetName(element, attribute.Value, scope);
                    }
                    continue;
                }
                if (name == "Name")
                {
                    SetName(element, attribute.Value, scope);
                    continue;
                }
                var evt = element.GetType().GetEvent(name);
                if (evt != null)
                {
                    var handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    evt.AddEventHandler(element, Delegate.CreateDelegate(evt.EventHandlerType, component, handler));
                    continue;
                }
                var property = element.GetType().GetProperty(name);
                property.SetValue(element, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
            }
            foreach (var childXml in xml.Elements())
            {
                var type = typeof(XamlLoader).Assembly.GetTypes().Single(t => t.IsPublic && t.Name == childXml.Name.LocalName);
                var child = (UIElement)Activator.CreateInstance(type);
                Apply(child, childXml, component, scope);
                if (element is Panel)
                {
                    ((Panel)element).Children.Add(child);
                }
                else
                {
                    ((UserControl)element).Content = child;
                }
            }
        }

        static void SetName(object element, string name, FrameworkElement scope)
        {
            var framework = element as FrameworkElement;
            if (framework != null)
            {
                framework.Name = name;
            }
            if (scope != null)
            {
                scope.Names[name] = element;
            }
        }
    }
}
