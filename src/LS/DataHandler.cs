using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;

namespace LS
{
    /// <summary>
    /// The web console's database connection: connection string "ralvorix" of web.config, the
    /// same name the scanning service reads from its own configuration.
    /// </summary>
    public static class DataHandler
    {
        public const string ConnectionStringName = "ralvorix";
        private static string _connectionString;

        public static string ConnectionString
        {
            get
            {
                if (_connectionString == null)
                {
                    ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
                    if (settings == null)
                    {
                        throw new ConfigurationErrorsException("Connection string '" + ConnectionStringName + "' is missing from web.config.");
                    }
                    _connectionString = settings.ConnectionString;
                }
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }

        public static SqlConnection GetConnection()
        {
            return new SqlConnection(ConnectionString);
        }

        /// <summary>
        /// Command timeout in seconds for short statements.
        /// </summary>
        public static int GetSmallCommandTimeout()
        {
            return 30;
        }

        /// <summary>
        /// Command timeout in seconds for statements over whole tables.
        /// </summary>
        public static int GetBigCommandTimeout()
        {
            return 600;
        }

        /// <summary>
        /// The number in a form value, or null when it is missing or not a number.
        /// </summary>
        public static decimal? ConvertToDecimal(string value)
        {
            decimal result;
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }
    }
}
