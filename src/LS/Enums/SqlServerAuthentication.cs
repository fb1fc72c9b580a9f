using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The login mode of a SQL Server instance (sql_server.SqlAuthenticationMode).
    /// </summary>
    public enum SqlServerAuthentication
    {
        [Description("Windows Authentication")]
        WINDOWS = 1,
        [Description("SQL Server and Windows Authentication")]
        MIXED = 2
    }
}
