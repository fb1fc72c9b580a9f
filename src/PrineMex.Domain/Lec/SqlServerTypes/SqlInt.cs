namespace PrineMex.Domain.Lec.SqlServerTypes
{
    /// <summary>
    /// Names the SQL Server column type of a mapped property (typeof(SqlInt).Name).
    /// </summary>
    public sealed class SqlInt
    {
    }
}
