namespace PrineMex.Domain.Lec.SqlServerTypes
{
    /// <summary>
    /// Names the SQL Server column type of a mapped property (typeof(SqlDateTime).Name).
    /// </summary>
    public sealed class SqlDateTime
    {
    }
}
