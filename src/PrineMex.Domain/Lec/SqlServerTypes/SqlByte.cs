namespace PrineMex.Domain.Lec.SqlServerTypes
{
    /// <summary>
    /// Names the SQL Server column type of a mapped property (typeof(SqlByte).Name).
    /// </summary>
    public sealed class SqlByte
    {
    }
}
