using System.Data.Linq;

namespace LS.QueryBuilder
{
    /// <summary>
    /// A connection that runs under the console's own database login, not tied to a web user.
    /// </summary>
    public class NoUserDatabase : Database
    {
        public NoUserDatabase(DatabaseInfo databaseInfo) : base(databaseInfo)
        {
        }

        public override DataContext GetDataContext()
        {
            return new DataContext(DatabaseInfo.ConnectionString);
        }
    }
}
