/*
 * Reads performance counter scans: one scan with its metrics through Entity Framework, and the
 * latest scan time per asset through direct SQL on a caller-supplied connection. The second method
 * queries in slices and merges every slice's rows into one dictionary keyed by asset id.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    public class PerformanceCountersScanRepository : RepositoryBase<PerformanceCountersScan>, IPerformanceCountersScanRepository
    {
        public PerformanceCountersScanRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        /// <summary>
        /// Metrics are loaded in the same query, and the result is null when no scan has this id.
        /// </summary>
        public PerformanceCountersScan FindByIdWithMetrics(int id, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(p => p.Id == id).Include(p => p.Metrics).FirstOrDefault();
            }
        }

        public Dictionary<int, System.DateTime> GetLastScanDateTimes(IList<int> assetsToScan, IDB db, IDbConnection cn)
        {
            Dictionary<int, System.DateTime> results = new Dictionary<int, System.DateTime>(assetsToScan.Count);
            // Each slice's ids are joined into the IN list. Only rows not deleted and online
            // count, so an asset with no such row gets no key in the result.
            foreach (IList<int> slice in assetsToScan.Slice(100L))
            {
                using (DataTable dataTable = db.ExecuteDataset(cn, "SELECT [AssetID], MAX([FirstScanned]) FROM [AgentData] WHERE [Deleted] = 0 AND [Online] = 1 AND [AssetID] IN (" + string.Join(",", slice) + ") GROUP BY [AssetID]"))
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        int key = Utils.FixDbNullInt(row[0]);
                        // If an asset id appears in more than one slice, the first date read is
                        // kept and later ones are skipped, so Add never throws on a duplicate key.
                        if (!results.ContainsKey(key))
                            results.Add(key, Utils.FixDbNullDateTime(row[1]));
                    }
                }
            }
            return results;
        }
    }
}
