using System;
using System.Data;
using System.Globalization;

namespace LS.DAL
{
    /// <summary>
    /// Reads a column of a query's row as the type a model holds: DBNull gives the type's
    /// default (null for nullable types), a datetimeoffset column gives its date and time, and
    /// other values are converted (e.g. a number stored as text).
    /// </summary>
    public static class DataRowValue
    {
        public static T Value<T>(this DataRow row, string column)
        {
            object value = row[column];
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsInstanceOfType(value))
            {
                return (T)value;
            }
            if (value is DateTimeOffset)
            {
                value = ((DateTimeOffset)value).DateTime;
                if (type == typeof(DateTime))
                {
                    return (T)value;
                }
            }
            if (type.IsEnum)
            {
                return (T)Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }
            if (type == typeof(string))
            {
                return (T)(object)Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (type == typeof(bool) && value is string)
            {
                string text = ((string)value).Trim();
                return (T)(object)(text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase));
            }
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whether the row's table has the column and the row holds a value in it.
        /// </summary>
        public static bool HasValue(this DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value;
        }
    }
}
