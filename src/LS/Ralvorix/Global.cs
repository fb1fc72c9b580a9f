using LS.QueryBuilder;

namespace Ralvorix
{
    /// <summary>
    /// Application-wide settings of the web console.
    /// </summary>
    public static class Global
    {
        public static DatabaseInfo DatabaseInfo
        {
            get
            {
                return new DatabaseInfo
                {
                    ConnectionString = LS.DataHandler.ConnectionString,
                    ScriptSet = System.Configuration.ConfigurationManager.AppSettings["ScriptSet"] ?? ""
                };
            }
        }
    }
}
