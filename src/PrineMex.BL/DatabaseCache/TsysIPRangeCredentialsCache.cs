/*
 * Loads credential-to-IP-range ID pairs, only for rows that have an IP range, reading with NOLOCK
 * so the query does not wait on locks held by writers.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysIPRangeCredentialsCache : RelationsCache<int, int>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT CredentialID, IPRangeID FROM tsysCredentialSettings WITH (NOLOCK) WHERE IPRangeID IS NOT NULL");
        }
    }
}
