using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace LS.DAL
{
    /// <summary>
    /// Reads the performance counter scans of assets the scanning service writes through its EF
    /// maps of PerformanceCounters: the scans (PerformanceCountersScan), their metric values and
    /// the measured objects (e.g. a disk) the values belong to. The tables of the values and
    /// objects are named by the service's string decoder (PerformanceCountersScanMetricMap,
    /// PerformanceCountersScanMetricIdentifierMap).
    /// </summary>
    public class PerformanceCounterRepository
    {
        /// <summary>
        /// ScanDateTime, Metric (the service's metric flag), Value and Identifier (the measured
        /// object; null for the machine as a whole) of the asset's scans since the given time,
        /// for the given metrics, oldest first.
        /// </summary>
        public DataTable GetScanMetrics(int assetId, DateTime since, IList<long> metrics)
        {
            var parameters = new List<SqlParameter> { DB.NewDBParameter("@assetId", assetId), DB.NewDBParameter("@since", since) };
            parameters.AddRange(metrics.Select((metric, index) => DB.NewDBParameter("@metric" + index, metric)));
            return DB.ExecuteDataset(@"SELECT s.ScanDateTime, m.[_544639067] AS Metric, m.[_544605140] AS Value, i.[_544606302] AS Identifier
FROM dbo.PerformanceCountersScan s
INNER JOIN [_544606364].[_544638994] m ON m.[_544639035] = s.Id
LEFT OUTER JOIN [_544606364].[_544639203] i ON i.[_544612679] = m.[_544639078]
WHERE s.AssetId = @assetId AND s.ScanDateTime >= @since
    AND m.[_544639067] IN (" + string.Join(", ", metrics.Select((metric, index) => "@metric" + index)) + @")
ORDER BY s.ScanDateTime", parameters.ToArray());
        }
    }
}
