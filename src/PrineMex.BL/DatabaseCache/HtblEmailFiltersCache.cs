/*
 * Caches email filters keyed by idHtblEmailFilters, each with a filter type and an expression. It
 * reads them through the shared DB.Instance instead of an injected database.
 */
using PrineMex.BL.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailFiltersCache : SimpleDataCache<int, CachedEmailFilter>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "usp_HtblEmailFilters_SelectCached");
        }

        protected override CachedEmailFilter CreateData(DataRow data)
        {
            // The type column is converted to MailFilterRegex.FilterType through Utils.FixDbNull.
            return new CachedEmailFilter(Utils.FixDbNullInt(data["idHtblEmailFilters"]), Utils.FixDbNull<MailFilterRegex.FilterType>(data["type"]), Utils.FixDbNull<string>(data["expression"]));
        }
    }
}
