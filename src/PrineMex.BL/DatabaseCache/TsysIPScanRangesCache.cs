using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// In memory storage of cached scan ranges from the database
    /// </summary>
    public class TsysIPScanRangesCache : SimpleDataCache<int, TsysIPScanRangesCachedRow>
    {
        private readonly IScanConfig _scanConfig;

        public TsysIPScanRangesCache(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig ?? throw new System.ArgumentNullException(nameof(scanConfig));
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysIPScanRanges WHERE ([includeServer] = @includeServer) OR ([includeServer] IS NULL)", DB.Instance.NewDBParameter("includeServer", _scanConfig.ThisServer));
        }

        /// <summary>
        /// All parsing happens in the row constructor, which reads the range's columns and its
        /// schedule columns by name.
        /// </summary>
        protected override TsysIPScanRangesCachedRow CreateData(DataRow row)
        {
            return new TsysIPScanRangesCachedRow(row);
        }

        /// <summary>
        /// Checks if the row is valid (having an IP range)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override bool IsValid(TsysIPScanRangesCachedRow data)
        {
            // Rows whose range is empty, for example after a failed parse, are dropped from the
            // cache.
            return data.getRange().Any();
        }
    }
}
