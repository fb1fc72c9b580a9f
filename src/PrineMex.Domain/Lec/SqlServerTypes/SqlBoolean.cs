namespace PrineMex.Domain.Lec.SqlServerTypes
{
    /// <summary>
    /// Names the SQL Server column type of a mapped property (typeof(SqlBoolean).Name).
    /// </summary>
    public sealed class SqlBoolean
    {
    }
}
