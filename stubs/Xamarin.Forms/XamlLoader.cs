// Stand-in for Xamarin.Forms' XAML loader: builds the element tree of a .xaml embedded in the app's assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message)
        {
        }
    }

    public static class Extensions
    {
        // Called by the InitializeComponent that the build part writes: loads the XAML into view, returns its x:Name'd objects.
        public static IDictionary<string, object> LoadFromXaml(object view, string resourceName)
        {
            var assembly = view.GetType().Assembly;
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    throw new XamlParseException("No embedded XAML named " + resourceName);
                }
                var loader = new XamlLoader(assembly);
                loader.Fill(view, XDocument.Load(stream).Root);
                return loader.Names;
            }
        }
    }

    sealed class XamlLoader
    {
        const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string PrismNs = "http://prismlibrary.com";

        readonly Assembly _local;
        readonly List<ResourceDictionary> _scopes = new List<ResourceDictionary>();

        public XamlLoader(Assembly local)
        {
            _local = local;
        }

        public Dictionary<string, object> Names { get; } = new Dictionary<string, object>();

        public object Create(XElement element, Type styleTarget = null)
        {
            var type = ResolveType(element.Name, element.Attribute(XName.Get("TypeArguments", XNs))?.Value, element);
            object instance;
            if (type == typeof(Style))
            {
                instance = new Style(ResolveTypeName(element.Attribute("TargetType").Value, element));
            }
            else if (type == typeof(DataTemplate))
            {
                var content = element.Elements().Single();
                // The template body is built by a fresh loader with no resource scopes. So a
                // StaticResource inside it is looked up only in Application.Current.Resources,
                // unlike Xamarin.Forms, where a template also sees the resources of enclosing
                // elements.
                instance = new DataTemplate(() => new XamlLoader(_local).Create(content));
                return instance;
            }
            else if (type == typeof(string))
            {
                return element.Value;
            }
            else
            {
                instance = Activator.CreateInstance(type);
            }
            Fill(instance, element, styleTarget);
            return instance;
        }

        public void Fill(object instance, XElement element, Type styleTarget = null)
        {
            var dictionary = instance as ResourceDictionary;
            if (dictionary != null)
            {
                _scopes.Add(dictionary);
            }
            var style = instance as Style;
            foreach (var attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name.LocalName == "TargetType" && style != null)
                {
                    continue;
                }
                if (attribute.Name.NamespaceName == XNs)
                {
                    if (attribute.Name.LocalName == "Name")
                    {
                        Names[attribute.Value] = instance;
                    }
                    continue;
                }
                if (instance is Setter setter && attribute.Name.LocalName == "Property")
                {
                    setter.Property = FindProperty(styleTarget, attribute.Value) ?? throw new XamlParseException("No property " + attribute.Value + " on " + styleTarget);
                    continue;
                }
                var value = ParseValue(attribute.Value, element);
                if (attribute.Name.LocalName.Contains("."))
                {
                    SetAttached(instance, attribute.Name, value, element);
                }
                else
                {
                    SetProperty(instance, attribute.Name.LocalName, value);
                }
            }

            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.Contains("."))
                {
                    var parts = child.Name.LocalName.Split('.');
                    var owner = ResolveType(XName.Get(parts[0], child.Name.NamespaceName), null, child);
                    var values = child.Elements().Select(e => Create(e, style?.TargetType ?? styleTarget)).ToList();
                    if (owner.IsInstanceOfType(instance))
                    {
                        SetPropertyElement(instance, parts[1], values);
                    }
                    else
                    {
                        SetAttached(instance, XName.Get(child.Name.LocalName, child.Name.NamespaceName), values.Single(), child);
                    }
                }
                else
                {
                    var value = Create(child, style?.TargetType ?? styleTarget);
                    if (dictionary != null)
                    {
                        AddResource(dictionary, child, value);
                    }
                    else
                    {
                        var content = instance.GetType().GetCustomAttribute<ContentPropertyAttribute>(true);
                        if (content == null)
                        {
                            throw new XamlParseException(instance.GetType().Name + " has no content property");
                        }
                        SetPropertyElement(instance, content.Name, new List<object> { value });
                    }
                }
            }

            if (dictionary != null)
            {
                _scopes.Remove(dictionary);
            }
        }

        static void AddResource(ResourceDictionary dictionary, XElement child, object value)
        {
            var key = child.Attribute(XName.Get("Key", XNs))?.Value;
            if (key != null)
            {
                dictionary.Add(key, value);
            }
            else if (value is Style implicitStyle)
            {
                dictionary.Add(implicitStyle);
            }
            else if (value is ResourceDictionary merged)
            {
                dictionary.Add(merged);
            }
            else
            {
                throw new XamlParseException("Resource without x:Key: " + child.Name.LocalName);
            }
        }

        void SetPropertyElement(object instance, string name, List<object> values)
        {
            var property = instance.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                throw new XamlParseException("No property " + name + " on " + instance.GetType().Name);
            }
            var current = property.GetValue(instance);
            if (!property.CanWrite && current is IList list)
            {
                foreach (var value in values)
                {
                    list.Add(value);
                }
                return;
            }
            SetProperty(instance, name, values.Single());
        }

        void SetProperty(object instance, string name, object value)
        {
            var type = instance.GetType();
            var bindable = instance as BindableObject;
            var property = FindProperty(type, name);
            if (value is Binding binding)
            {
                if (bindable == null || property == null)
                {
                    throw new XamlParseException("Cannot bind " + name + " on " + type.Name);
                }
                bindable.SetBinding(property, binding);
                return;
            }
            var clr = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (clr != null && clr.CanWrite)
            {
                clr.SetValue(instance, TypeConversion.Convert(value, clr.PropertyType));
            }
            else if (bindable != null && property != null)
            {
                bindable.SetValue(property, value);
            }
            else
            {
                throw new XamlParseException("No property " + name + " on " + type.Name);
            }
        }

        void SetAttached(object instance, XName name, object value, XElement context)
        {
            var parts = name.LocalName.Split('.');
            var ns = name.NamespaceName.Length == 0 ? context.GetDefaultNamespace().NamespaceName : name.NamespaceName;
            var owner = ResolveType(XName.Get(parts[0], ns), null, context);
            var property = FindProperty(owner, parts[1]);
            if (property == null)
            {
                throw new XamlParseException("No attached property " + name.LocalName);
            }
            var setter = owner.GetMethod("Set" + parts[1], BindingFlags.Public | BindingFlags.Static);
            if (setter != null)
            {
                setter.Invoke(null, new[] { instance, TypeConversion.Convert(value, property.ReturnType) });
            }
            else
            {
                ((BindableObject)instance).SetValue(property, value);
            }
        }

        static BindableProperty FindProperty(Type type, string name)
        {
            var field = type.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return field?.GetValue(null) as BindableProperty;
        }

        object ParseValue(string text, XElement context)
        {
            // In XAML, a value starting with "{}" is an escape, and the real loader drops those
            // two characters. This stub returns the text unchanged, "{}" included.
            if (!text.StartsWith("{") || text.StartsWith("{}"))
            {
                return text;
            }
            var body = text.Substring(1, text.Length - 2).Trim();
            var space = body.IndexOf(' ');
            var extension = space < 0 ? body : body.Substring(0, space);
            var arguments = space < 0 ? new string[0] : System.Text.RegularExpressions.Regex.Matches(body.Substring(space + 1), "(?:'[^']*'|[^,])+").Select(m => m.Value.Trim()).ToArray();
            var named = arguments.Where(a => a.Contains("=")).ToDictionary(a => a.Substring(0, a.IndexOf('=')).Trim(), a => a.Substring(a.IndexOf('=') + 1).Trim().Trim('\''));
            var positional = arguments.FirstOrDefault(a => !a.Contains("="));
            switch (extension)
            {
                case "Binding":
                    // Only Path and Mode are read here. Xamarin.Forms' Binding extension also
                    // accepts named arguments such as Converter, StringFormat and Source, which
                    // this stub ignores.
                    var binding = new Binding(positional ?? (named.ContainsKey("Path") ? named["Path"] : null));
                    if (named.ContainsKey("Mode"))
                    {
                        binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), named["Mode"]);
                    }
                    return binding;
                case "StaticResource":
                    return FindResource(positional);
                case "x:Static":
                    var dot = positional.LastIndexOf('.');
                    var owner = ResolveTypeName(positional.Substring(0, dot), context);
                    var member = positional.Substring(dot + 1);
                    var staticProperty = owner.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                    return staticProperty != null ? staticProperty.GetValue(null) : owner.GetField(member, BindingFlags.Public | BindingFlags.Static).GetValue(null);
                case "OnIdiom":
                    return new OnIdiom<string> { Phone = named["Phone"], Tablet = named["Tablet"] };
                default:
                    // Xamarin.Forms also supports extensions such as DynamicResource, x:Reference,
                    // x:Type and TemplateBinding. This stub handles only the four cases above and
                    // throws for any other.
                    throw new XamlParseException("Unknown markup extension " + extension);
            }
        }

        object FindResource(string key)
        {
            object value;
            for (int i = _scopes.Count - 1; i >= 0; i--)
            {
                if (_scopes[i].TryGetValue(key, out value))
                {
                    return value;
                }
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            throw new XamlParseException("StaticResource not found for key " + key);
        }

        Type ResolveTypeName(string qualified, XElement context)
        {
            var colon = qualified.IndexOf(':');
            var ns = colon < 0 ? context.GetDefaultNamespace() : context.GetNamespaceOfPrefix(qualified.Substring(0, colon));
            return ResolveType(XName.Get(qualified.Substring(colon + 1), ns.NamespaceName), null, context);
        }

        Type ResolveType(XName name, string typeArguments, XElement context)
        {
            var local = name.LocalName;
            Type type = null;
            if (name.NamespaceName == XNs)
            {
                switch (local)
                {
                    case "String":
                        return typeof(string);
                    case "Int32":
                        return typeof(int);
                    case "Double":
                        return typeof(double);
                    case "Boolean":
                        return typeof(bool);
                }
            }
            var arity = local == "OnIdiom" || local == "OnPlatform" ? "`1" : "";
            if (name.NamespaceName == FormsNs)
            {
                type = typeof(Element).Assembly.GetType("Xamarin.Forms." + local + arity);
            }
            else if (name.NamespaceName == PrismNs)
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Prism.Mvvm." + local)).FirstOrDefault(t => t != null);
            }
            else if (name.NamespaceName.StartsWith("clr-namespace:"))
            {
                var parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(';');
                var assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : _local;
                type = assembly.GetType(parts[0] + "." + local);
            }
            if (type == null)
            {
                throw new XamlParseException("Type " + local + " not found in " + name.NamespaceName);
            }
            if (type.IsGenericTypeDefinition)
            {
                var argument = typeArguments == null ? typeof(string) : ResolveTypeName(typeArguments, context);
                type = type.MakeGenericType(argument);
            }
            return type;
        }
    }
}
