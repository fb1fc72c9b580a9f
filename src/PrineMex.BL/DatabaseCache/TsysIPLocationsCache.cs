/*
 * Caches location IP ranges from tsysIPLocations and answers which location an IP belongs to. Each
 * row becomes a TsysIPLocationsCachedRow holding an IPInterval, and lookups walk all cached rows
 * in order, testing the address against each one. Steps are traced in the LOCATION log section.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.IDL;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysIPLocationsCache : SimpleDataCache<int, TsysIPLocationsCachedRow>, ITsysIpLocations
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            Logging.LogSection(LogSection.LOCATION, LogLevel.TRACE, "Loading locations from database");
            return DB.Instance.ExecuteDataset(conn, "SELECT locationID, startIP, endIP FROM tsysIPLocations");
        }

        protected override TsysIPLocationsCachedRow CreateData(DataRow data)
        {
            var cachedRow = new TsysIPLocationsCachedRow(
                                    data["locationID"].FixDbNullInt(),
                                    data["startIP"].FixDbNull<string>(),
                                    data["endIP"].FixDbNull<string>()
                                );
            Logging.LogSection(LogSection.LOCATION, LogLevel.TRACE, "Created location IP cached row " + cachedRow);
            return cachedRow;
        }

        public IEnumerable<TsysIPLocationsCachedRow> GetLocationsForIP(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
            {
                return new TsysIPLocationsCachedRow[] { };
            }
            // ToArray collects the matches at once, so the caller gets a fixed array; an IP inside
            // several overlapping ranges returns every matching row.
            return GetData().Where(row => row.In(ip)).ToArray();
        }

        public int GetLocationIdForIp(string ip)
        {
            // -1 means no location, both for a blank IP and for an IP that no range covers.
            if (string.IsNullOrWhiteSpace(ip))
            {
                return -1;
            }

            // With overlapping ranges only the first match in cache order counts, so the returned
            // ID depends on that order.
            var foundCached = GetData().FirstOrDefault(row => row.In(ip));
            if (foundCached == null)
            {
                Logging.LogSection(LogSection.LOCATION, LogLevel.TRACE, "The IP" + ip + "does not have a location defined. The Device Location is used in the scanned asset record");
                return -1;
            }
            Logging.LogSection(LogSection.LOCATION, LogLevel.TRACE, "The IP " + ip + " is mapped to the location " + foundCached + " (LocationID=" + foundCached.ID + ")");
            return foundCached.ID;
        }
    }
}
