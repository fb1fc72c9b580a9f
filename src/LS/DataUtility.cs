using System;
using System.Data.SqlClient;

namespace LS
{
    /// <summary>
    /// Writes a scanning server's option (see ServerConfigColumns).
    /// </summary>
    public static class DataUtility
    {
        /// <summary>
        /// Stores the option's text; "true"/"false" go into yes/no columns as 1/0. Empty text
        /// stores NULL.
        /// </summary>
        public static void UpdateConfig(SqlConnection connection, string server, string option, string value)
        {
            object stored = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
            bool yesNo;
            if (bool.TryParse(value, out yesNo))
            {
                stored = yesNo;
            }
            using (var command = new SqlCommand(ServerConfigColumns.Update(option), connection))
            {
                command.Parameters.AddWithValue("@value", stored);
                command.Parameters.AddWithValue("@servername", server ?? "");
                command.ExecuteNonQuery();
            }
        }
    }
}
