using System;
using System.Data.SqlClient;
using System.Globalization;

namespace LS
{
    /// <summary>
    /// Reads a scanning server's option (see ServerConfigColumns) as text; yes/no options read
    /// as "true" or "false".
    /// </summary>
    public static class ConfigOption
    {
        /// <summary>
        /// The option's value, or defaultValue when the server, the option or its value is
        /// missing.
        /// </summary>
        public static string GetConfig(SqlConnection connection, string server, string option, string defaultValue = "")
        {
            try
            {
                using (var command = new SqlCommand(ServerConfigColumns.Select(option), connection))
                {
                    command.Parameters.AddWithValue("@servername", server ?? "");
                    object value = command.ExecuteScalar();
                    if (value == null || value == DBNull.Value)
                    {
                        return defaultValue;
                    }
                    return value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Reading server option " + option);
                return defaultValue;
            }
        }

        public static bool GetConfigBool(SqlConnection connection, string server, string option, bool defaultValue)
        {
            string value = GetConfig(connection, server, option, defaultValue ? "true" : "false");
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
