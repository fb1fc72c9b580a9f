using System.Data.SqlClient;

namespace Ralvorix
{
    /// <summary>
    /// The web console's configuration: the database it works on.
    /// </summary>
    public class ConfigurationManager
    {
        public static ConfigurationManager CurrentConfiguration
        {
            get { return new ConfigurationManager(); }
        }

        /// <summary>
        /// The database name of the connection string.
        /// </summary>
        public string DbName
        {
            get { return new SqlConnectionStringBuilder(LS.DataHandler.ConnectionString).InitialCatalog; }
        }
    }
}
