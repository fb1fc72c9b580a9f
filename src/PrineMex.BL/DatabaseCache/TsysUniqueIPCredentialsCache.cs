/*
 * Case-insensitive relations cache with int values, filled by one query with no parameters.
 * Mapping the rows is left to the base class.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysUniqueIPCredentialsCache : CaseInsensitiveRelationsCache<int>
    {
        public TsysUniqueIPCredentialsCache():base()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, cw.apq(-279180985));
        }
    }
}
