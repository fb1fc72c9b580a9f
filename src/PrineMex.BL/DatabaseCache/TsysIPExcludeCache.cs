/*
 * Caches the IP exclude ranges that apply to this scan server and wraps each range text in a row
 * that can test addresses against it. LoadData keeps rows whose includeServer is this server or
 * NULL, CreateData passes the raw iprange text to the row, and the row parses it once into an
 * IPInterval. A row whose text cannot be parsed stays in the cache but acts as an empty range.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// In memory storage of cached IP excludes from the database
    /// </summary>
    public class TsysIPExcludeCache : CaseInsensitiveSimpleDataCache<TsysIPExcludeCachedRow>
    {
        private readonly IScanConfig _scanConfig;
        public TsysIPExcludeCache(IScanConfig scanConfig)
        {
            // A missing configuration fails at construction rather than later, when LoadData reads
            // ThisServer.
            _scanConfig = scanConfig ?? throw new System.ArgumentNullException(nameof(scanConfig));
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT iprange FROM tsysIPExclude WHERE ([includeServer] = @includeServer) OR ([includeServer] IS NULL)", DB.Instance.NewDBParameter("includeServer", _scanConfig.ThisServer));
        }

        protected override TsysIPExcludeCachedRow CreateData(DataRow data)
        {
            return new TsysIPExcludeCachedRow(
                                data["iprange"].FixDbNull<string>()
                            );
        }
    }

    /// <summary>
    /// Defines a cached excluded IP range in memory
    /// </summary>
    public class TsysIPExcludeCachedRow : ICachedData<string>
    {
        public string ID { get; private set; }
        private readonly IPInterval _IpRange;

        public TsysIPExcludeCachedRow(string id)
        {
            // ID keeps the raw text so the invalid case can still show what was stored.
            ID = id;
            _IpRange = IPInterval.Parse(id);

            // A null parse result is only logged; every member below checks for it, so an
            // unparsable row matches no address and yields no entries.
            if (_IpRange is null)
            {
                Logging.DBG("Cannot parse IPInterval for " + ID + "; the row will be ignored");
                return;
            }
        }

        /// <summary>
        /// Returns the IP range as text entries
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> getRange()
        {
            if (_IpRange is null)
            {
                return new string[] { };
            }

            return _IpRange;
        }

        public bool InRange(IPAddress address)
        {
            if (_IpRange is null)
            {
                return false;
            }

            return _IpRange.In(address);
        }

        public bool InRange(string address)
        {
            if (_IpRange is null)
            {
                return false;
            }

            return _IpRange.In(address);
        }

        public override string ToString()
        {
            if (_IpRange is null)
            {
                // Marks unparsable rows in log output while keeping the stored text visible.
                return "INVALID RANGE STRING: " + ID;
            }

            return _IpRange.ToString();
        }
    }
}
