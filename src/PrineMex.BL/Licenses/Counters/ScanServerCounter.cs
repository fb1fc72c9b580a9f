/*
 * Counts every row in Tblscanservers, with no filter or parameters, for use as the scan-server
 * figure. Calls on one instance are serialized by _lock, and the scalar is converted by
 * Utils.FixDbNullInt.
 */
using System.Data;
using PrineMex.Utilities.Counters;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;

namespace PrineMex.BL.Licenses.Counters
{
    /// <summary>
    /// Licensecounter for scanservers
    /// </summary>
    public class ScanServerCounter : ICounter
    {
        private readonly object _lock = new object();

        public int Count(IDbConnection connection)
        {
            lock (_lock)
            {
                return Utils.FixDbNullInt(DB.Instance.ExecuteScalar(connection, @"SELECT COUNT(*) FROM Tblscanservers", new IDbDataParameter[0]));
            }
        }
    }
}
