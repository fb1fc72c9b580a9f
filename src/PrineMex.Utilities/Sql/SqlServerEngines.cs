namespace PrineMex.Utilities.Sql
{
    /// <summary>
    /// SQL Server editions, as SERVERPROPERTY('EngineEdition') reports them.
    /// </summary>
    public enum SqlServerEngines
    {
        Other = 0,
        Personal = 1,
        Standard = 2,
        Enterprise = 3,
        SqlExpress = 4,
        SqlDatabase = 5,
        SqlDataWarehouse = 6,
        ManagedInstance = 8
    }
}
