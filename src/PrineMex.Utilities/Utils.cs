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
            if (target.IsEnum)
                return (T)Enum.ToObject(target, value);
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
        /// The Windows release of an OS version "major.minor" (further parts are ignored); Unknown for any other.
        /// </summary>
        public static WindowsVersion GetWindowsVersion(string osVersion)
        {
            var parts = (osVersion ?? string.Empty).Split('.');
            if (parts.Length < 2 || !int.TryParse(parts[0], out var major) || !int.TryParse(parts[1], out var minor))
                return WindowsVersion.Unknown;
            var number = major * 10 + minor;
            return System.Enum.IsDefined(typeof(WindowsVersion), number) ? (WindowsVersion)number : WindowsVersion.Unknown;
        }

        /// <summary>
        /// Whether a lock column (such as AssetNameLock) is set: true for a true or non-zero value,
        /// false for null and DBNull.
        /// </summary>
        public static bool Locked(this object value)
        {
            return value != null && !(value is DBNull) && Convert.ToBoolean(value);
        }

        /// <summary>
        /// The array's elements as text joined by the separator; a null array gives empty text.
        /// </summary>
        public static string ConvertArray(Array array, string separator)
        {
            if (array == null)
                return string.Empty;
            var parts = new string[array.Length];
            int i = 0;
            foreach (var item in array)
                parts[i++] = Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture);
            return string.Join(separator, parts);
        }

        /// <summary>
        /// Runs the function on another thread and waits at most timeoutMilliseconds for it;
        /// throws a TimeoutException when it takes longer.
        /// </summary>
        public static T DoWithTimeout<T>(Func<T> function, int timeoutMilliseconds)
        {
            var task = System.Threading.Tasks.Task.Run(function);
            if (!task.Wait(timeoutMilliseconds))
                throw new TimeoutException("The operation did not finish within " + timeoutMilliseconds + " ms.");
            return task.Result;
        }

        /// <summary>
        /// A directory property value as a sequence: null gives none, one value gives itself, an
        /// array or other sequence gives its items.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> ObjectToEnumerable<T>(this object value)
        {
            if (value == null)
                yield break;
            if (value is T single)
            {
                yield return single;
                yield break;
            }
            if (value is System.Collections.IEnumerable items)
            {
                foreach (var item in items)
                    yield return (T)item;
            }
        }

        /// <summary>
        /// The value a merge stores in a field: the current value while the field is locked, when the new value is
        /// empty (null or blank text), or when onlyWhenEmpty is set and the current value is not empty; else the new value.
        /// </summary>
        public static T GetValueToAssign<T>(T currentValue, T newValue, bool? isLocked = false, bool onlyWhenEmpty = false)
        {
            if (isLocked == true || IsEmptyValue(newValue))
                return currentValue;
            if (onlyWhenEmpty && !IsEmptyValue(currentValue))
                return currentValue;
            return newValue;
        }

        private static bool IsEmptyValue<T>(T value)
        {
            return value == null || (value is string text && string.IsNullOrWhiteSpace(text));
        }

        /// <summary>
        /// Whether the sequence holds at least one item; null holds none.
        /// </summary>
        public static bool Has<T>(this System.Collections.Generic.IEnumerable<T> items)
        {
            return items != null && System.Linq.Enumerable.Any(items);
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
