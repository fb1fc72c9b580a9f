/*
 * Caches AirWatch target-to-credential links as an int-to-int relation, joining each link row to
 * its tsysAirWatch target, so links without a matching target are not loaded.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAirWatchScanningTargetCredentialCache : RelationsCache<int, int>
    {
        public TsysAirWatchScanningTargetCredentialCache()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysAirWatchScanningTargetCredential a JOIN tsysAirWatch b ON a.scanningTargetID = b.ID");
        }
    }
}
