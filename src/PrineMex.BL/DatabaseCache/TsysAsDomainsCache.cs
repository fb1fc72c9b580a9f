/*
 * Caches the domain entries in tsysASDomains for this scanning server, with one
 * TsysAsDomainsCachedRow for each row and a string ID as the key. LoadData filters the table by
 * the server name from IScanConfig. CreateData reads each column through the Utils DBNull helpers
 * and passes the values to the row constructor. The constructor stores them in fields that are
 * exposed only through getters.
 */
using System;
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAsDomainsCache : CaseInsensitiveSimpleDataCache<TsysAsDomainsCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysAsDomainsCache(IScanConfig scanConfig)
        {
            // scanConfig is checked here because LoadData reads ThisServer from it on every load,
            // so a null argument fails at construction rather than at load time.
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysASDomains WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }

        protected override TsysAsDomainsCachedRow CreateData(DataRow data)
        {
            // Arguments follow the constructor, so ASDomainID comes second, and the string ID
            // column, not ASDomainID, becomes the cache key.
            return new TsysAsDomainsCachedRow(Utils.FixDbNull<string>(data["ID"]), Utils.FixDbNullInt(data["ASDomainID"]), Utils.FixDbNull<string>(data["netBIOSName"]), Utils.FixDbNull<bool>(data["enabled"]), Utils.FixDbNull<bool>(data["scanNow"]), Utils.FixDbNullNullableDateTime(data["dateLastScanned"]), Utils.FixDbNull<string>(data["cloudID"]));
        }
    }

    public class TsysAsDomainsCachedRow : ICachedData<string>
    {
        private string id;
        private string netBiosName;
        private bool enabled;
        private bool scanNow;
        private DateTime? lastScanned;
        private int asDomainId;
        private string cloudId;

        /// <summary>
        /// Values are stored as given except the NetBIOS name, which is trimmed, so " CORP " is
        /// held as "CORP". A null name throws a NullReferenceException at Trim. The setters are
        /// private, so the row stays as it was loaded.
        /// </summary>
        public TsysAsDomainsCachedRow(string id, int asDomainId, string netBiosName, bool enabled, bool scanNow, DateTime? lastScanned, string cloudId)
        {
            SetId(id);
            SetNetBiosName(netBiosName.Trim());
            SetEnabled(enabled);
            SetScanNow(scanNow);
            SetLastScanned(lastScanned);
            SetAsDomainId(asDomainId);
            SetCloudId(cloudId);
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

        public string NetBiosName
        {
            get
            {
                return netBiosName;
            }
        }

        private void SetNetBiosName(string value)
        {
            netBiosName = value;
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
        }

        private void SetEnabled(bool value)
        {
            enabled = value;
        }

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

        /// <summary>
        /// The ASDomainID column, held apart from the string ID that serves as the cache key.
        /// </summary>
        public int AsDomainId
        {
            get
            {
                return asDomainId;
            }
        }

        private void SetAsDomainId(int value)
        {
            asDomainId = value;
        }

        public string CloudId
        {
            get
            {
                return cloudId;
            }
        }

        private void SetCloudId(string value)
        {
            cloudId = value;
        }
    }
}
