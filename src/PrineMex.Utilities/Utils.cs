using System;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Reads database values that may be DBNull.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The value as an int; null or DBNull gives 0.
        /// </summary>
        public static int FixDbNullInt(this object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// The value as a DateTime; null or DBNull gives DateTime.MinValue.
        /// </summary>
        public static DateTime FixDbNullDateTime(this object value)
        {
            return value == null || value is DBNull ? DateTime.MinValue : Convert.ToDateTime(value);
        }

        /// <summary>
        /// The value as T; null or DBNull gives T's default (null for text). Values of another type are converted.
        /// </summary>
        public static T FixDbNull<T>(this object value)
        {
            if (value == null || value is DBNull)
                return default(T);
            if (value is T typed)
                return typed;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value as a DateTime; null or DBNull gives null.
        /// </summary>
        public static DateTime? FixDbNullNullableDateTime(this object value)
        {
            return value == null || value is DBNull ? (DateTime?)null : Convert.ToDateTime(value);
        }

        /// <summary>
        /// The value as an int; null or DBNull gives null.
        /// </summary>
        public static int? FixDbNullNullableInt(this object value)
        {
            return value == null || value is DBNull ? (int?)null : Convert.ToInt32(value);
        }

        /// <summary>
        /// Whether the text compiles as a regular expression.
        /// </summary>
        public static bool IsRegexPatternValid(string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
                return false;
            try
            {
                System.Text.RegularExpressions.Regex.Match(string.Empty, pattern);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
