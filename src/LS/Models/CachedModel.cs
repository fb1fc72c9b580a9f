using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace LS.Models
{
    /// <summary>
    /// A row of a table that the web console keeps in its application cache. Callers get copies
    /// (Clone) so that the cached rows stay as they were read. ToString lists the properties one a
    /// line (the Cache/*.aspx diagnostic pages write it).
    /// </summary>
    [Serializable]
    public abstract class CachedModel
    {
        protected CachedModel CloneModel()
        {
            return (CachedModel)MemberwiseClone();
        }

        public override string ToString()
        {
            var text = new StringBuilder();
            text.Append(GetType().Name).Append('\n');
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                text.Append(property.Name).Append(": ").Append(Format(property.GetValue(this, null))).Append('\n');
            }
            return text.ToString();
        }

        private static string Format(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is string || value is CachedModel)
            {
                return value is CachedModel ? ((CachedModel)value).GetType().Name : (string)value;
            }
            var dictionary = value as IDictionary;
            if (dictionary != null)
            {
                var items = new StringBuilder("{");
                foreach (DictionaryEntry entry in dictionary)
                {
                    items.Append(items.Length > 1 ? ", " : "").Append(entry.Key).Append('=').Append(Format(entry.Value));
                }
                return items.Append('}').ToString();
            }
            var list = value as IEnumerable;
            if (list != null)
            {
                var items = new StringBuilder("[");
                foreach (object item in list)
                {
                    items.Append(items.Length > 1 ? ", " : "").Append(Format(item));
                }
                return items.Append(']').ToString();
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
