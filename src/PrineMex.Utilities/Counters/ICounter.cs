using System.Data;

namespace PrineMex.Utilities.Counters
{
    /// <summary>
    /// Counts something in the database, such as licensed assets or scan servers.
    /// </summary>
    public interface ICounter
    {
        int Count(IDbConnection connection);
    }
}
