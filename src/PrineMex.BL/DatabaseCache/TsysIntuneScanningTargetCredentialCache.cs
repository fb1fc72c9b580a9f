using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Links credentials to scanning targets; rows without a target id are skipped.
    /// </summary>
    public class TsysIntuneScanningTargetCredentialCache : RelationsCache<int, int>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT CredentialID, ScanningTargetID FROM tsysCredentialSettings WITH (NOLOCK) WHERE ScanningTargetID IS NOT NULL");
        }
    }
}
