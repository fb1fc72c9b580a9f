/*
 * Caches ADSI scan schedules as rows keyed by ADSI entry ID, using a query that joins each
 * schedule row in tsysADSISchedule with its tsysADSI entry. LoadData supplies the joined table,
 * and CreateData wraps one joined DataRow in a TsysAdsiScheduleCachedRow. That row hands the
 * DataRow, its last-scan date and its scan-now flag to the CachedSchedule base. It copies the
 * remaining columns into properties that have only getters. The four column-name overrides give
 * that base the prefixes and suffixes of this table's schedule columns.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAdsiScheduleCache : SimpleDataCache<int, TsysAdsiScheduleCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysAdsiScheduleCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // The join puts schedule and ADSI columns in one row, so the row class can read
            // scantarget, netbiosdomain and cloudID next to the schedule fields without a second
            // query.
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysADSISchedule s JOIN tsysADSI a ON a.ID = s.ADSIID", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }

        protected override TsysAdsiScheduleCachedRow CreateData(DataRow data)
        {
            return new TsysAdsiScheduleCachedRow(data);
        }
    }

    public class TsysAdsiScheduleCachedRow : CachedSchedule, ICachedData<int>
    {
        private int id;
        private int scanType;
        private string scanTarget;
        private string netbiosDomain;
        private string cloudId;

        public TsysAdsiScheduleCachedRow(DataRow row)
            : base(row, Utils.FixDbNullNullableDateTime(row["dateLastScanned"]), Utils.FixDbNull<bool>(row["scanNow"]))
        {
            // The key is ADSIID from the join, not a schedule row ID, so lookups go by ADSI entry.
            SetId(Utils.FixDbNullInt(row["ADSIID"]));
            SetScanType(Utils.FixDbNullInt(row["scantype"]));
            // The target goes through FixAdsiPath, which is the same normalization TsysAsOUCache
            // applies to its OU values.
            SetScanTarget(StringHelpers.FixAdsiPath(Utils.FixDbNull<string>(row["scantarget"])));
            SetNetbiosDomain(Utils.FixDbNull<string>(row["netbiosdomain"]));
            SetCloudId(Utils.FixDbNull<string>(row["cloudID"]));
        }

        #region ICachedData<int> Members

        public int ID
        {
            get
            {
                return id;
            }
        }

        private void SetId(int value)
        {
            id = value;
        }

        #endregion

        public int ScanType
        {
            get
            {
                return scanType;
            }
        }

        private void SetScanType(int value)
        {
            scanType = value;
        }

        public string ScanTarget
        {
            get
            {
                return scanTarget;
            }
        }

        private void SetScanTarget(string value)
        {
            scanTarget = value;
        }

        public string NetbiosDomain
        {
            get
            {
                return netbiosDomain;
            }
        }

        private void SetNetbiosDomain(string value)
        {
            netbiosDomain = value;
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

        /// <summary>
        /// Enabled columns use the prefix sched with no suffix, and schedule columns use sched and
        /// json.
        /// </summary>
        protected override string EnabledColumnNamePrefix
        {
            get
            {
                return "sched";
            }
        }

        protected override string EnabledColumnNameSuffix
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string ScheduleColumnNamePrefix
        {
            get
            {
                return "sched";
            }
        }

        protected override string ScheduleColumnNameSuffix
        {
            get
            {
                return "json";
            }
        }
    }
}
