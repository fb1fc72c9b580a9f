/*
 * Caches AWS region-to-credential links as an int-to-int relation, joining each link to its
 * tsysAwsScanningRegion row.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAwsScanningRegionCredentialCache : RelationsCache<int, int>
    {
        public TsysAwsScanningRegionCredentialCache()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // The region column is aliased to ScanningTargetID, the same column name the AirWatch
            // link query returns.
            return DB.Instance.ExecuteDataset(conn, "SELECT ID, awsScannigRegionID AS ScanningTargetID, credentialID FROM tsysAwsScanningRegionCredential b JOIN tsysAwsScanningRegion a ON a.ID = b.awsScannigRegionID");
        }
    }
}
