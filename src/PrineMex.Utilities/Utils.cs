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
        public static int FixDbNullInt(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// The value as a DateTime; null or DBNull gives DateTime.MinValue.
        /// </summary>
        public static DateTime FixDbNullDateTime(object value)
        {
            return value == null || value is DBNull ? DateTime.MinValue : Convert.ToDateTime(value);
        }
    }
}
