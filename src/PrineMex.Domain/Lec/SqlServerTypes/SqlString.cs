namespace PrineMex.Domain.Lec.SqlServerTypes
{
    /// <summary>
    /// Names the SQL Server column type of a mapped property (typeof(SqlString).Name).
    /// </summary>
    public sealed class SqlString
    {
    }
}
