/*
 * Converts timestamps between database time and UTC using a minute offset. The offset is measured
 * at construction and re-measured every 30 minutes by a timer, which also logs the service and
 * database differences from UTC. ConvertForLec and ConvertFromLec skip the fixed "table.field"
 * pairs in the exception set. IsDateTimeField answers from a schema column list that is loaded on
 * first use. The offset field is shared between the timer thread and callers. Dispose stops the
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using System.Data;
using System.Data.Common;

namespace PrineMex.BL.Helper
{
    public class DateTimeService : IDateTimeService, IDisposable
    {
        private readonly IDB _db;
        /// <summary>
        /// Minutes to add to UTC to get database time. It is positive when the database clock runs
        /// ahead. A value of zero makes every conversion return its input unchanged.
        /// </summary>
        private volatile int _minutes; //difference with IUDB

        //ExportServiceQuery.ConvertForLec
        private readonly HashSet<string> _fieldExceptions = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase)
        {
            "assetcustom.discovered",
            "discovereddevices.firstseen",
            "discovereddevices.discovered",
            "discovereddevices.classification",
            "discovereddevices.classdate",
            "discovereddevices.ignoredate",
            "discovereddevices.ignoreuserid",
            "discovereddevices.ignorecomment",
            "systeminfo.infodate",
            "sysrelation.lastun",
            "tsassets.firstun",
            "tsassets.LastSeen",

            "assetfeatures.assettype",
            "assetfeatures.serverrole",
            "assetfeatures.virtualizationtype",
            "techscanhistory.TechID",
            "techscanhistory.Date",
            "techscanhistory.Type",
            "techscanhistory.ApplCode",
            "techscanhistory.Action",
            "techscanhistory.Message",

            "rawdata.scanned_on",
            "scanuser.scanned_on",
            "scanuser.computer",
            "softwareinternal.org_prod_code",
            "aggregatedscanned.code",
            "aggregateddetectedsoftware.ProdID",
            "productlicenses.AssetKey",
            "productlicenses.userid",
            "licensechangealert.licenseid",
            "licensechangealert.username",

            "tsassets.lastscanned",
            "tsassets.lastappsscanned",
            "tsassets.LastSoftwareScanned",
            "tsassets.lastuserscanned",
            "tsassetpickup.AssetKey",
            "tsassets.locationopentimestamp",
            "tsassets.locationclosetimestamp",
            "trending_sw_for_report.LastChangeDate",
            "trending_assets_for_report.LastCheckDate",
            "trending_licenses_for_report.LastScanDate",

            "techscan.Date",
            "techscan.LastScanDate",
            "techscanhistory.Date",

            "tsassets2.LastDetected",
            "tsswincomplicence.LastScanDate",
        };

        /// <summary>
        /// Holds "TABLE.column" keys filled by IsDateTimeField, and stays empty until loaded. Like
        /// the exception set it ignores case, so "tsassets.LastSeen" and "TSASSETS.lastseen" are
        /// the same key.
        /// </summary>
        private readonly HashSet<string> _allDateTimeFields = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

        private readonly Timer _timer;

        /// <summary>
        /// The offset is measured synchronously before the timer starts, so conversions are valid
        /// immediately. The interval is 1,800,000 ms.
        /// </summary>
        public DateTimeService(IDB db)
        {
            _db = db ?? throw new ArgumentNullException("db");

            Reset();

            _timer = new Timer(TimeSpan.FromMinutes(30).TotalMilliseconds);
            _timer.Elapsed += CheckDbTimeSync;
            _timer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread each time the timer elapses. It re-measures the offset
        /// first, so the logged database difference reflects the new value.
        /// </summary>
        private void CheckDbTimeSync(object sender, ElapsedEventArgs e)
        {
            Reset();
            CheckDbTimeSync();
        }

        private void CheckDbTimeSync()
        {
            double serviceDifference = GetCurrentServiceAndUtcTimeDifference();
            double databaseDifference = GetDatabaseAndUtcTimeDifference();
            Logging.Info("Time difference with UTC: service " + StringHelpers.AddSignToInputValue(serviceDifference) + ", database " + StringHelpers.AddSignToInputValue(databaseDifference));
        }

        /// <summary>
        /// Any failure, or an empty connection string, leaves the offset at zero. This turns
        /// conversions into no-ops instead of throwing.
        /// </summary>
        private void GetDBToServerTimeDiff()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_db.ConnectionString))
                {
                    _minutes = 0;
                    return;
                }

                DateTime databaseTime = _db.GetDBDate();
                DateTime utcTime = GetUtcDateTime();

                TimeSpan offset = databaseTime.Subtract(utcTime);

                // Days and seconds are dropped. For example, a database 5m30s ahead gives 0*60+5 =
                // 5, and the increment below turns that into 6. A database 5m30s behind gives -5,
                // with no increment.
                _minutes = offset.Hours * 60 + offset.Minutes;

                if (utcTime < databaseTime)
                    _minutes++;
            }
            catch
            {
                _minutes = 0;
            }
        }

        public double GetCurrentServiceAndUtcTimeDifference()
        {
            TimeSpan difference = DateTime.Now.Subtract(GetUtcDateTime());
            // Rounds up to a tenth of an hour. For example, 330 minutes gives 5.5, 20 minutes
            // gives ceil(3.33)/10 = 0.4, and -20 minutes gives ceil(-3.33)/10 = -0.3.
            return Math.Ceiling(TimeSpan.FromMinutes(difference.TotalMinutes).TotalHours * 10) / 10;
        }

        public double GetDatabaseAndUtcTimeDifference()
        {
            // Uses the same rounding as the service difference, applied to the stored minute
            // offset.
            return Math.Ceiling(TimeSpan.FromMinutes(_minutes).TotalHours * 10) / 10;
        }

        public DateTime GetServiceDateTime()
        {
            return DateTime.Now;
        }

        public DateTime GetServiceMinDateTime()
        {
            return new DateTime(1900, 1, 1, 12, 0, 0);
        }

        public DateTime GetServiceDate()
        {
            return DateTime.Today;
        }

        public DateTime GetUtcDateTime()
        {
            return DateTime.UtcNow;
        }

        public DateTime GetDatabaseDateTime()
        {
            // Derived from the local UTC clock plus the stored offset. The database is not
            // queried.
            return DateTime.UtcNow.AddMinutes(_minutes);
        }

        public DateTime DatabaseToUtcDateTime(DateTime input)
        {
            // This is the inverse of UtcToDatabaseDateTime. With an offset of 120, a database time
            // of 14:00 becomes 12:00 UTC.
            return input.AddMinutes(-_minutes);
        }

        public DateTime UtcToDatabaseDateTime(DateTime input)
        {
            return input.AddMinutes(_minutes);
        }

        public DateTime ConvertForLec(DateTime input, string table, string field)
        {
            // The lookup key is "table.field", ignoring case. Listed pairs such as
            // tsassets.lastseen come back unchanged, and every other field is shifted by the
            // offset.
            return _fieldExceptions.Contains(table + '.' + field) ? input : DatabaseToUtcDateTime(input);
        }

        public DateTime ConvertFromLec(DateTime input, string table, string field)
        {
            return _fieldExceptions.Contains(table + '.' + field) ? input : UtcToDatabaseDateTime(input);
        }

        public string GetServiceIsoDateWithOffset()
        {
            DateTime dateTime = GetServiceDateTime();
            return string.Format("{0:yyyy-MM-ddTHH:mm:ssK}", dateTime); // 2012-09-04T12:26:31+08:00 (ISO 8601)
        }

        public bool IsDateTimeField(string table, string field)
        {
            // The column list loads on first use. If the query returns no rows, it reloads on
            // every call. Access is serialized by locking the set, since HashSet does not
            // support concurrent writes.
            lock (_allDateTimeFields)
            if (_allDateTimeFields.Count == 0)
            {
                // Only this first lock covers the load. The lock statement applies just to the
                // following if block, so the lookup below takes the lock a second time.
                using (IDbConnection connection = _db.NewDbConnection(294, "LEC.ROJ-DC-VR.2.LSW", "DateTimeServiceConstructor"))
                using (DbCommand sqlCommand = _db.NewDbCommand())
                {
                    connection.Open();

                    // The two queries select different columns. SQL Server returns every column
                    // with a datetime precision, while the other provider returns only columns
                    // whose default is CURRENT_TIMESTAMP.
                    sqlCommand.CommandText = _db.IsSqlServer ? "select TABLE_NAME, column_Name from INFORMATION_SCHEMA.COLUMNS where DATETIME_PRECISION is not null" : // SQL Server
                                                                "select table_name, column_name from information_schema.columns where Column_Default = 'CURRENT_TIMESTAMP';"; // MariaDB

                    sqlCommand.Connection = (DbConnection)connection;

                    // SequentialAccess requires reading columns in order, and the loop reads
                    // column 0 before column 1.
                    using (IDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SequentialAccess))
                    {
                        while (dataReader.Read())
                        {
                            _allDateTimeFields.Add(dataReader.GetString(0) + '.' + dataReader.GetString(1));
                        }
                    }
                }
            }

            lock (_allDateTimeFields)
            {
                return _allDateTimeFields.Contains(table + '.' + field);
            }
        }

        public void Reset()
        {
            // Public, so callers can force a fresh measurement outside the 30-minute timer cycle.
            GetDBToServerTimeDiff();
        }

        public void Dispose()
        {
            // The null-conditional calls tolerate a timer that was never assigned because the
            // constructor threw before creating it.
            _timer?.Stop();
            _timer?.Dispose();
        }

        public static string DefaultLogFormat(DateTime dte)
        {
            // The output has no year, and hours use the 24-hour clock with milliseconds.
            return dte.ToString("MM-dd HH:mm:ss.fff");
        }
    }
}
