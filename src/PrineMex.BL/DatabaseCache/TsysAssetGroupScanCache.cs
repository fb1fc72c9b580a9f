/*
 * Loads the asset group scan jobs assigned to this server and turns each row into a cached
 * schedule entry keyed by assetgroupscanID. The row constructor hands the last-scan time and
 * scan-now flag to CachedSchedule, reads the recurrence and DNS settings, and picks an asset
 * source from cmdtype: a range scan, an asset group or an OU. A source keeps only its identifier
 * and the scan config; the assets are fetched later, when getRange is called with a connection.
 * The column-name overrides tell the base class which columns hold the enabled flag and the
 * schedule.
 */
using System;
using System.Collections.Generic;
using System.Data;

using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Asset group scan jobs for this server, keyed by assetgroupscanID.
    /// </summary>
    public class TsysAssetGroupScanCache : SimpleDataCache<int, TsysAssetGroupScanCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysAssetGroupScanCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // Rows for other servers are filtered out by the query, so the cache only ever holds
            // this server's jobs.
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysAssetGroupScan WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }

        protected override TsysAssetGroupScanCachedRow CreateData(DataRow row)
        {
            // The scan config goes into each row so that the asset source it builds can use it
            // when assets are read.
            return new TsysAssetGroupScanCachedRow(row, scanConfig);
        }
    }

    public partial class TsysAssetGroupScanCachedRow : CachedSchedule, ICachedData<int>
    {
        private int id;
        private static object lockObject = new object();
        private bool recurring;
        private int recurringSeconds;
        private bool useDns;
        private string cloudId;
        /// <summary>
        /// Set at most once, in the constructor, from cmdtype; getRange reads assets through it.
        /// </summary>
        private readonly LazyEnumerable rangeSource;

        /// <summary>
        /// One asset to scan, as produced by an asset source; the fields are public and unchecked.
        /// </summary>
        public struct AssetScanInfo
        {
            #region Public Fields

            public int AssetID;
            public string IPAddress;
            public string DNSName;
            public AssetTypes Assettype;
            public string ScanMethodDescription;

            #endregion Public Fields
        }

        private bool updated;

        /// <summary>
        /// The base constructor receives the dateLastScan value and the scanNow flag, so both are
        /// read before any field below is set.
        /// </summary>
        public TsysAssetGroupScanCachedRow(DataRow row, IScanConfig scanConfig)
            : base(row, Utils.FixDbNullNullableDateTime(row["dateLastScan"]), Utils.FixDbNull<bool>(row["scanNow"]))
        {
            SetId(Utils.FixDbNullInt(row["assetgroupscanID"]));
            SetRecurring(Utils.FixDbNull<bool>(row["recurring"]));
            // The interval in seconds is recurrence times the multiplier. For example, a
            // recurrence of 5 gives 300 when recurrenceIsSeconds is set, and 18000 when it is not.
            int secondsPerUnit = Utils.FixDbNull<bool>(row["recurrenceIsSeconds"]) ? 60 : 3600;
            SetRecurringSeconds(secondsPerUnit * Utils.FixDbNullInt(row["recurrence"]));
            SetUseDns(Utils.FixDbNull<bool>(row["usedns"]));
            SetCloudId(Utils.FixDbNull<string>(row["cloudID"]));

            // A null cmdtype becomes 0 through FixDbNullInt and takes the default branch.
            switch (Utils.FixDbNullInt(row["cmdtype"]))
            {
                // Any other cmdtype leaves rangeSource unset, so this row has no asset source.
                default:
                    return;

                case 1:
                    // cmdtype 1: assets come from the range scan named by rangescanID.
                    rangeSource = new RangeSource(Utils.FixDbNullInt(row["rangescanID"]), scanConfig);
                    break;

                case 2:
                    // cmdtype 2: assets come from the asset group named by assetgroupID.
                    rangeSource = new AssetGroupSource(Utils.FixDbNullInt(row["assetgroupID"]), scanConfig);
                    break;

                case 3:
                    // cmdtype 3: assets come from the OU path, stored as read without normalising
                    // it.
                    rangeSource = new OUSource(Utils.FixDbNull<string>(row["OU"]), scanConfig);
                    break;
            }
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

        public bool Recurring
        {
            get
            {
                return recurring;
            }
        }

        private void SetRecurring(bool value)
        {
            recurring = value;
        }

        /// <summary>
        /// Seconds between runs, as worked out in the constructor; a null recurrence gives 0.
        /// </summary>
        public int RecurringSeconds
        {
            get
            {
                return recurringSeconds;
            }
        }

        private void SetRecurringSeconds(int value)
        {
            recurringSeconds = value;
        }

        public bool UseDns
        {
            get
            {
                return useDns;
            }
        }

        private void SetUseDns(bool value)
        {
            useDns = value;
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
        /// These four values give the base class the prefixes and suffixes for the enabled and
        /// schedule column names, so they must match the column names of tsysAssetGroupScan.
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


        /// <summary>
        /// Assets are read from the database when this is called, not at load time, so each call
        /// uses the given connection and current data.
        /// </summary>
        public IEnumerable<AssetScanInfo> getRange(IDbConnection conn)
        {
            // Hands the call on to the source the constructor chose from cmdtype, with the
            // caller's connection.
            return rangeSource.getRange(conn);
        }

        public bool Updated
        {
            get
            {
                return updated;
            }
        }

        private void SetUpdated(bool value)
        {
            updated = value;
        }

        private sealed partial class RangeSource : LazyEnumerable
        {
            private readonly int rangeId;
            private readonly IScanConfig scanConfig;

            public RangeSource(int rangeId, IScanConfig scanConfig)
            {
                this.rangeId = rangeId;
                this.scanConfig = scanConfig;
            }
        }

        private sealed partial class AssetGroupSource : LazyEnumerable
        {
            private int groupId;
            private readonly IScanConfig scanConfig;

            public AssetGroupSource(int groupId, IScanConfig scanConfig)
            {
                this.groupId = groupId;
                // Of the three sources, only this one rejects a null config, and it does so while
                // the cached row is being built.
                this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            }
        }

        private sealed partial class OUSource : LazyEnumerable
        {
            private readonly string ou;
            private readonly IScanConfig scanConfig;

            public OUSource(string ou, IScanConfig scanConfig)
            {
                this.ou = ou;
                this.scanConfig = scanConfig;
            }
        }

        /// <summary>
        /// An asset source that is read on demand through the caller's connection.
        /// </summary>
        private interface LazyEnumerable
        {
            IEnumerable<AssetScanInfo> getRange(IDbConnection conn);
        }
    }
}
