namespace PrineMex.Domain.SQL_Server
{
    /// <summary>
    /// A table of a SQL Server database as the scan reads it.
    /// </summary>
    public class SqlServerTableInfo
    {
    }
}
