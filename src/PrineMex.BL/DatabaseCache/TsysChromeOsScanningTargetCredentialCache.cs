/*
 * Caches Chrome OS target-to-credential links as an int-to-int relation, joining each link to its
 * tsysChromeOSScanningTarget row and returning ID, target ID and credential ID.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysChromeOsScanningTargetCredentialCache : RelationsCache<int, int>
    {
        public TsysChromeOsScanningTargetCredentialCache()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ID, chromeOsScanningTargetID, credentialID FROM tsysChromeOSScanningTargetCredential JOIN tsysChromeOSScanningTarget ON chromeOsScanningTargetID = ID");
        }
    }
}
