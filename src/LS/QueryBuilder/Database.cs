using System.Data.Linq;

namespace LS.QueryBuilder
{
    /// <summary>
    /// A connection to the console's database for LINQ to SQL queries.
    /// </summary>
    public abstract class Database
    {
        protected Database(DatabaseInfo databaseInfo)
        {
            DatabaseInfo = databaseInfo;
        }

        public DatabaseInfo DatabaseInfo { get; private set; }

        public abstract DataContext GetDataContext();
    }
}
