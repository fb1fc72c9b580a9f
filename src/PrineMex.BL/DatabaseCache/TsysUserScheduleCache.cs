/*
 * Caches per-user scan schedules keyed by int ID. Only rows for this server are loaded, because
 * the query is given scanConfig.ThisServer as a parameter. Each row becomes a
 * TsysUserScheduleCachedRow, which hands a nullable date, a bool and the row itself to
 * CachedSchedule. The prefix and suffix overrides supply the column-name parts that CachedSchedule
 * uses.
 */
using System;
using System.Data;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using DB = PrineMex.DL.Infrastructure.DB;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysUserScheduleCache : SimpleDataCache<int, TsysUserScheduleCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysUserScheduleCache(IScanConfig scanConfig) : base()
        {
            // ThisServer is read on every LoadData call, not here, so later loads use its current
            // value.
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, cw.apq(-279181150), DB.Instance.NewDBParameter(cw.apq(-279170304), scanConfig.ThisServer));
        }

        protected override TsysUserScheduleCachedRow CreateData(DataRow data)
        {
            return new TsysUserScheduleCachedRow(data);
        }
    }

    public class TsysUserScheduleCachedRow : CachedSchedule, ICachedData<int>
    {
        /// <summary>
        /// The base constructor arguments are taken from the row before this constructor sets ID
        /// and the other properties.
        /// </summary>
        public TsysUserScheduleCachedRow(DataRow row) : base(row, Utils.FixDbNullNullableDateTime(row[cw.apq(-279172597)]), Utils.FixDbNull<bool>(row[cw.apq(-279173639)]))
        {
            ID = Utils.FixDbNullInt(row[cw.apq(-279173653)]);
            NetbiosDomain = Utils.FixDbNull<string>(row["NetbiosDomain"]);
            ScanTarget = Utils.FixDbNull<string>(row["ScanTarget"]);
            LastScanned = Utils.FixDbNullNullableDateTime(row["LastScanned"]);
        }

        public int ID { get; }

        public string NetbiosDomain { get; }

        public string ScanTarget { get; }

        public DateTime? LastScanned { get; }

        /// <summary>
        /// The enabled and schedule columns share one prefix. Only the schedule columns add a
        /// suffix.
        /// </summary>
        protected override string EnabledColumnNamePrefix => cw.apq(-279172487);

        protected override string EnabledColumnNameSuffix => String.Empty;

        protected override string ScheduleColumnNamePrefix => cw.apq(-279172487);

        protected override string ScheduleColumnNameSuffix => cw.apq(-279173738);
    }
}
