namespace LS.QueryBuilder
{
    /// <summary>
    /// Where the console's database is and which upgrade script set it runs
    /// (appSettings "ScriptSet").
    /// </summary>
    public class DatabaseInfo
    {
        public string ConnectionString { get; set; }
        public string ScriptSet { get; set; }
    }
}
