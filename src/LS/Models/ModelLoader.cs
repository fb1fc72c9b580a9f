using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace LS.Models
{
    /// <summary>
    /// Fills models from query rows: each writable property takes the column of its name (case
    /// does not matter) or of the column named for it in "Property=column" aliases.
    /// </summary>
    internal static class ModelLoader
    {
        public static List<T> Load<T>(DataTable table, params string[] aliases) where T : new()
        {
            var columns = new Dictionary<PropertyInfo, DataColumn>();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                string column = property.Name;
                foreach (string alias in aliases)
                {
                    string[] parts = alias.Split('=');
                    if (string.Equals(parts[0], property.Name, StringComparison.Ordinal))
                    {
                        column = parts[1];
                    }
                }
                if (table.Columns.Contains(column))
                {
                    columns[property] = table.Columns[column];
                }
            }
            var models = new List<T>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                var model = new T();
                foreach (KeyValuePair<PropertyInfo, DataColumn> column in columns)
                {
                    object value = row[column.Value];
                    if (value != DBNull.Value)
                    {
                        column.Key.SetValue(model, ConvertTo(value, column.Key.PropertyType), null);
                    }
                }
                models.Add(model);
            }
            return models;
        }

        public static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return Enum.ToObject(target, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(bool) && value is string)
            {
                string text = ((string)value).Trim();
                return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
