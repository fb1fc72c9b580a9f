/*
 * Caches all tsysDomainCredentials rows, with no server filter, as a CaseInsensitiveRelationsCache
 * with int values.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysDomainCredentialsCache : CaseInsensitiveRelationsCache<int>
    {
        public TsysDomainCredentialsCache()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysDomainCredentials");
        }
    }
}
