/*
 * Caches Azure target-to-credential links as an int-to-int relation, selecting ID,
 * azureScanningTargetID and credentialID from each link joined to its target row.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAzureScanningTargetCredentialCache : RelationsCache<int, int>
    {
        public TsysAzureScanningTargetCredentialCache()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ID, azureScanningTargetID, credentialID FROM tsysAzureScanningTargetCredential a JOIN tsysAzureScanningTarget b ON a.azureScanningTargetID = b.ID");
        }
    }
}
