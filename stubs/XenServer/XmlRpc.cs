// Part of the stand-in for the XenServer SDK for .NET (not served): writes XML-RPC requests and reads
// XML-RPC replies, and fills the SDK's record classes from the reply's structs, field by field under
// the API's own field names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace XenAPI
{
    internal static class XmlRpc
    {
        public static string ApiVersionString(API_Version version)
        {
            var parts = version.ToString().Split('_');
            return parts[1] + "." + parts[2];
        }

        public static XDocument Request(string method, object[] parameters)
        {
            return new XDocument(new XElement("methodCall",
                new XElement("methodName", method),
                new XElement("params", parameters.Select(p => new XElement("param", new XElement("value", new XElement("string", p ?? string.Empty)))))));
        }

        public static object ResultValue(XDocument reply)
        {
            var fault = reply.Root?.Element("fault");
            if (fault != null)
            {
                var faultStruct = (Dictionary<string, object>)Parse(fault.Element("value"));
                throw new Failure(new List<string> { System.Convert.ToString(faultStruct["faultString"], CultureInfo.InvariantCulture) });
            }

            var value = reply.Root?.Element("params")?.Element("param")?.Element("value");
            var result = (Dictionary<string, object>)Parse(value);
            if (!string.Equals((string)result["Status"], "Success", StringComparison.Ordinal))
            {
                var description = result.TryGetValue("ErrorDescription", out var errors)
                    ? ((IEnumerable<object>)errors).Select(e => System.Convert.ToString(e, CultureInfo.InvariantCulture)).ToList()
                    : new List<string>();
                throw new Failure(description);
            }

            return result["Value"];
        }

        /// <summary>
        /// An XML-RPC value as string, int, double, bool, DateTime, List&lt;object&gt; or
        /// Dictionary&lt;string, object&gt;.
        /// </summary>
        public static object Parse(XElement value)
        {
            if (value == null)
            {
                return null;
            }

            var typed = value.Elements().FirstOrDefault();
            if (typed == null)
            {
                return value.Value;
            }

            switch (typed.Name.LocalName)
            {
                case "string":
                    return typed.Value;
                case "i4":
                case "int":
                    return int.Parse(typed.Value, CultureInfo.InvariantCulture);
                case "double":
                    return double.Parse(typed.Value, CultureInfo.InvariantCulture);
                case "boolean":
                    return typed.Value.Trim() == "1";
                case "dateTime.iso8601":
                    return ParseDate(typed.Value);
                case "array":
                    return typed.Element("data")?.Elements("value").Select(Parse).ToList() ?? new List<object>();
                case "struct":
                    return typed.Elements("member").ToDictionary(m => m.Element("name")?.Value, m => Parse(m.Element("value")));
                default:
                    return typed.Value;
            }
        }

        private static DateTime ParseDate(string text)
        {
            var formats = new[] { "yyyyMMdd'T'HH:mm:ss'Z'", "yyyyMMdd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss'Z'", "yyyyMMdd'T'HHmmss'Z'" };
            return DateTime.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date)
                ? date
                : DateTime.MinValue;
        }

        public static T ToRecord<T>(Dictionary<string, object> fields) where T : new()
        {
            var record = new T();
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (fields.TryGetValue(field.Name, out var value) && value != null)
                {
                    field.SetValue(record, Convert(value, field.FieldType));
                }
            }

            return record;
        }

        private static object Convert(object value, Type type)
        {
            if (type == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }

            if (type == typeof(long))
            {
                return System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }

            if (type == typeof(double))
            {
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            if (type == typeof(bool))
            {
                return value is bool b ? b : string.Equals(System.Convert.ToString(value, CultureInfo.InvariantCulture), "true", StringComparison.OrdinalIgnoreCase);
            }

            if (type == typeof(DateTime))
            {
                return value is DateTime d ? d : ParseDate(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            if (type.IsEnum)
            {
                var name = System.Convert.ToString(value, CultureInfo.InvariantCulture)?.Replace("-", "_");
                return Enum.GetNames(type).Contains(name, StringComparer.OrdinalIgnoreCase)
                    ? Enum.Parse(type, name, true)
                    : Enum.Parse(type, "unknown");
            }

            if (type.IsArray)
            {
                var items = ((IEnumerable<object>)value).Select(v => Convert(v, type.GetElementType())).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(XenRef<>))
            {
                return Activator.CreateInstance(type, System.Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IEnumerable<object>)value)
                {
                    list.Add(Convert(item, type.GetGenericArguments()[0]));
                }

                return list;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dictionary = (IDictionary)Activator.CreateInstance(type);
                foreach (var item in (Dictionary<string, object>)value)
                {
                    dictionary[Convert(item.Key, type.GetGenericArguments()[0])] = Convert(item.Value, type.GetGenericArguments()[1]);
                }

                return dictionary;
            }

            return value;
        }
    }
}
