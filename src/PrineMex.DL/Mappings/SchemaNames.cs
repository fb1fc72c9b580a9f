namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class SchemaNames
    {
        public const string DBO = "dbo";
        public const string DataHub = "DataHub";
        public const string Ralvorix = "Ralvorix";
    }
}
