// Part of the stand-in for the vSphere .NET SDK (not served): writes the SOAP requests of the vim25
// API and fills the SDK's data and view classes from its replies, property by property under the
// API's own names (xsi:type picks the derived class where the reply names one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace VMware.Vim
{
    internal static class VimXml
    {
        public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        public static readonly XNamespace Vim = "urn:vim25";
        public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        public static XDocument Envelope(string method, XElement[] arguments)
        {
            return new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soapenv", Soap),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                new XElement(Soap + "Body", new XElement(Vim + method, arguments))));
        }

        public static XElement This(string type, string value)
        {
            return new XElement(Vim + "_this", new XAttribute("type", type), value);
        }

        public static XElement This(ManagedObjectReference reference)
        {
            return This(reference.Type, reference.Value);
        }

        public static XElement Reference(string name, ManagedObjectReference reference)
        {
            return new XElement(Vim + name, new XAttribute("type", reference.Type), reference.Value);
        }

        public static XElement Element(string name, string value)
        {
            return new XElement(Vim + name, value);
        }

        /// <summary>
        /// A property filter spec that reads all properties of every object of the type in a
        /// container view.
        /// </summary>
        public static XElement ContainerViewSpec(ManagedObjectReference view, string type)
        {
            return new XElement(Vim + "specSet",
                new XElement(Vim + "propSet", Element("type", type), Element("all", "true")),
                new XElement(Vim + "objectSet", Reference("obj", view), Element("skip", "true"),
                    new XElement(Vim + "selectSet", new XAttribute(Xsi + "type", "TraversalSpec"),
                        Element("name", "traverseView"), Element("type", "ContainerView"), Element("path", "view"), Element("skip", "false"))));
        }

        /// <summary>
        /// A view of the object in an ObjectContent element: its reference and its property set.
        /// </summary>
        public static EntityViewBase ToView(XElement content, Type viewType)
        {
            var reference = (ManagedObjectReference)ToObject(content.Element(Vim + "obj"), typeof(ManagedObjectReference));
            var view = (EntityViewBase)Activator.CreateInstance(viewType);
            view.MoRef = reference;
            foreach (var property in content.Elements(Vim + "propSet"))
            {
                var info = FindProperty(viewType, property.Element(Vim + "name")?.Value);
                if (info != null)
                {
                    info.SetValue(view, ToValue(property.Element(Vim + "val"), info.PropertyType));
                }
            }

            return view;
        }

        public static object ToObject(XElement element, Type type)
        {
            return ToValue(element, type);
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            return name == null ? null : type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        private static object ToValue(XElement element, Type type)
        {
            if (element == null)
            {
                return null;
            }

            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            var text = element.Value;

            if (underlying == typeof(ManagedObjectReference))
            {
                return new ManagedObjectReference { Type = (string)element.Attribute("type"), Value = text };
            }

            if (underlying == typeof(string))
            {
                return text;
            }

            if (underlying == typeof(bool))
            {
                return XmlConvert.ToBoolean(text);
            }

            if (underlying == typeof(int) || underlying == typeof(long) || underlying == typeof(short) || underlying == typeof(byte) || underlying == typeof(double) || underlying == typeof(float))
            {
                return Convert.ChangeType(text, underlying, CultureInfo.InvariantCulture);
            }

            if (underlying == typeof(DateTime))
            {
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Utc);
            }

            if (underlying.IsEnum)
            {
                return Enum.Parse(underlying, text, true);
            }

            if (underlying.IsArray)
            {
                // An ArrayOf... value holds its items as child elements.
                var itemType = underlying.GetElementType();
                var items = element.Elements().Select(e => ToValue(e, itemType)).ToArray();
                var array = Array.CreateInstance(itemType, items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }

            var actualType = underlying;
            var xsiType = (string)element.Attribute(Xsi + "type");
            if (xsiType != null)
            {
                var named = typeof(VimXml).Assembly.GetType("VMware.Vim." + xsiType.Split(':').Last());
                if (named != null && underlying.IsAssignableFrom(named))
                {
                    actualType = named;
                }
            }

            var result = Activator.CreateInstance(actualType);
            foreach (var group in element.Elements().GroupBy(e => e.Name.LocalName))
            {
                var property = FindProperty(actualType, group.Key);
                if (property == null)
                {
                    continue;
                }

                if (property.PropertyType.IsArray)
                {
                    // A property of array type comes as the element repeated once per item.
                    var itemType = property.PropertyType.GetElementType();
                    var items = group.Select(e => ToValue(e, itemType)).ToArray();
                    var array = Array.CreateInstance(itemType, items.Length);
                    Array.Copy(items, array, items.Length);
                    property.SetValue(result, array);
                }
                else
                {
                    property.SetValue(result, ToValue(group.First(), property.PropertyType));
                }
            }

            return result;
        }
    }
}
