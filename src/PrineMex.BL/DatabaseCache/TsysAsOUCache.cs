/*
 * Caches tsysASOU rows for this scanning server as an int-to-string relation, rewriting each OU
 * value with FixAdsiPath before the table is returned.
 */
using System;
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAsOUCache : RelationsCache<int, string>
    {
        private readonly IScanConfig scanConfig;

        public TsysAsOUCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            DataTable ouRows = DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysASOU WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
            // A null or empty result skips the loop and is returned unchanged; otherwise each
            // row's OU cell is overwritten in the table itself.
            if (ouRows != null && ouRows.Rows.Count > 0)
            {
                foreach (DataRow ouRow in ouRows.Rows)
                {
                    ouRow["OU"] = StringHelpers.FixAdsiPath(Utils.FixDbNull<string>(ouRow["OU"]));
                }
            }

            return ouRows;
        }
    }
}
