/*
 * Caches the workgroups listed in tsysASWorkgroups for this scanning server, keyed by workgroup
 * name. LoadData filters by the server name from IScanConfig. CreateData builds a row from the
 * workgroup, scanNow and dateLastScanned columns, and the workgroup name serves as the row ID.
 */
using System;
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAsWorkgroupsCache : CaseInsensitiveSimpleDataCache<TsysAsWorkgroupsCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysAsWorkgroupsCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysASWorkgroups WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }

        protected override TsysAsWorkgroupsCachedRow CreateData(DataRow data)
        {
            // Only these three columns are read; any other columns from SELECT * are ignored.
            return new TsysAsWorkgroupsCachedRow(Utils.FixDbNull<string>(data["workgroup"]), Utils.FixDbNull<bool>(data["scanNow"]), Utils.FixDbNullNullableDateTime(data["dateLastScanned"]));
        }
    }

    public class TsysAsWorkgroupsCachedRow : ICachedData<string>
    {
        private string id;
        private bool scanNow;
        private DateTime? lastScanned;

        /// <summary>
        /// The ID is the trimmed workgroup name, so "LAB " and "LAB" give the same key. A null
        /// workgroup throws a NullReferenceException at Trim.
        /// </summary>
        public TsysAsWorkgroupsCachedRow(string workgroup, bool scannow, DateTime? lastscanned)
        {
            SetId(workgroup.Trim());
            SetScanNow(scannow);
            SetLastScanned(lastscanned);
        }

        #region ICachedData<string> Members

        public string ID
        {
            get
            {
                return id;
            }
        }

        private void SetId(string value)
        {
            id = value;
        }

        #endregion

        public bool ScanNow
        {
            get
            {
                return scanNow;
            }
        }

        private void SetScanNow(bool value)
        {
            scanNow = value;
        }

        public DateTime? LastScanned
        {
            get
            {
                return lastScanned;
            }
        }

        private void SetLastScanned(DateTime? value)
        {
            lastScanned = value;
        }
    }
}
