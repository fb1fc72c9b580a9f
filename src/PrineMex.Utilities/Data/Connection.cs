namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// The database a connection was opened on, as the row readers need to know it: through
    /// which IDB, and whether it is SQL Server.
    /// </summary>
    public class Connection
    {
        public Connection(IDB db)
        {
            this.Db = db;
        }

        public IDB Db { get; }

        public bool IsSqlServer => this.Db != null && this.Db.IsSqlServer;
    }
}
