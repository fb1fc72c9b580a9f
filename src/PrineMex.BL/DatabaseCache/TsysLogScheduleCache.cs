/*
 * Caches the log scan schedules that apply to this scan server and turns each row's interval count
 * and unit into a TimeSpan. LoadData keeps rows whose includeServer is this server or NULL.
 * CreateData converts the decimal columns to int and passes all values to the row constructor,
 * which resolves the interval.
 */
using System;
using System.Data;
using SQ_DL = PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysLogScheduleCache : SimpleDataCache<int, TsysLogScheduleCachedRow>
    {
        private readonly IScanConfig _scanConfig;

        public TsysLogScheduleCache(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return SQ_DL.DB.Instance.ExecuteDataset(conn, "SELECT tsysLogSchedule.id, tsysLogSchedule.scanType, tsysLogSchedule.scanTarget, tsysLogSchedule.netBIOSDomain, tsysLogSchedule.interval_Value, tsysLogSchedule.interval_Combo, tsysLogSchedule.lastScanned, tsysLogSchedule.scanNow FROM tsysLogSchedule WHERE (([includeServer] = @includeServer) OR ([includeServer] IS NULL))", SQ_DL.DB.Instance.NewDBParameter("includeServer", _scanConfig.ThisServer));
        }

        protected override TsysLogScheduleCachedRow CreateData(DataRow data)
        {
            return new TsysLogScheduleCachedRow(
                    data["id"].FixDbNullInt(),
                    Convert.ToInt32(data["scanType"].FixDbNull<decimal>()),
                    data["scanTarget"].FixDbNull<string>(),
                    data["netBIOSDomain"].FixDbNull<string>(),
                    Convert.ToInt32(data["interval_Value"].FixDbNull<decimal>()),
                    data["interval_Combo"].FixDbNull<string>(),
                    data["lastScanned"].FixDbNullNullableDateTime(),
                    data["scanNow"].FixDbNull<bool>()
                );
        }
    }

    public class TsysLogScheduleCachedRow : ICachedData<int>
    {
        public int ID { get; private set; }
        public int ScanType { get; private set; }
        public string ScanTarget { get; private set; }
        public string NetbiosDomain { get; private set; }
        /// <summary>
        /// Time between log scans, resolved in the constructor from the count and unit columns.
        /// </summary>
        public TimeSpan Interval { get; private set; }
        public DateTime? LastScanned { get; private set; }
        public bool ScanNow { get; private set; }

        public TsysLogScheduleCachedRow(int id, int scanType, string scanTarget, string netbiosDomain, int EveryXvalue, string everyX, DateTime? lastScanned, bool scanNow)
        {
            ID = id;
            ScanType = scanType;
            ScanTarget = scanTarget;
            NetbiosDomain = netbiosDomain;
            // The unit is matched regardless of case: "h" with 3 gives 3 hours, "m" with 30 gives
            // 30 minutes, and any other unit, such as "D" with 5, falls back to a fixed 24 hours
            // and ignores the count.
            switch (everyX.ToUpperInvariant())
            {
                case "H":
                    Interval = new TimeSpan(EveryXvalue, 0, 0);
                    break;
                case "M":
                    Interval = new TimeSpan(0, EveryXvalue, 0);
                    break;
                default:
                    Interval = new TimeSpan(24, 0, 0);
                    break;
            }
            LastScanned = lastScanned;
            ScanNow = scanNow;
        }
    }
}
