/*
 * Builds one cached scan range from a tsysIPScanRanges row. The base CachedSchedule takes the row
 * with its scan time and scan-now flag, and the constructor then reads the range, ping, SSH,
 * recurrence and cloud settings by column name. The parsed IPInterval backs getRange, InRange and
 * ToString, and ScheduleSummary renders everything for trace logging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Defines a cached ip schedule in memory
    /// </summary>
    public class TsysIPScanRangesCachedRow : CachedSchedule, ICachedData<int>
    {
        private readonly IPInterval _ipRange;

        public TsysIPScanRangesCachedRow(DataRow row) : base(row, row["scanTime"].FixDbNullNullableDateTime(), row["scanNow"].FixDbNull<bool>())
        {
            ID = row["id"].FixDbNullInt();
            Enabled = row["scanEnabled"].FixDbNull<bool>();
            string rangeStart = row["startIp"].FixDbNull<string>();
            string rangeEnd = row["endIp"].FixDbNull<string>();
            // Any exception from building the interval is caught and replaced by an interval from
            // 0 to 0, so the constructor does not throw on a bad range.
            try
            {
                _ipRange = new IPInterval(rangeStart, rangeEnd);
            }
            catch
            {
                _ipRange = new IPInterval(0, 0);
            }
            PingTimeout = row["zenPingTimeout"].FixDbNullInt();
            DontPing = row["dontping"].FixDbNull<bool>();
            IgnoreWindows = row["ignoreWindows"].FixDbNull<bool>();
            IgnoreKnownWindows = row["ignoreKnownWindows"].FixDbNull<bool>();
            NoSsh = row["noSSH"].FixDbNull<bool>();
            Recurring = row["recurring"].FixDbNull<bool>();
            // Converts the stored count to seconds: 60 per unit when recurringMinutes is set,
            // otherwise 3600, so 15 gives 900 and 2 gives 7200. In hour mode counts above 596,523
            // exceed int range and wrap in the default unchecked context.
            RecurringSeconds = (row["recurringMinutes"].FixDbNull<bool>() ? 60 : 3600) * row["recurringSeconds"].FixDbNullInt();
            SshPort = row["sshPort"].FixDbNullInt();
            SipPort = row["sipPort"].FixDbNullInt();
            SavePingedIP = row["savePingedIps"].FixDbNull<bool>();
            CloudId = row["cloudId"].FixDbNull<string>();

            // Runs last so the summary shows the fields set above and what the base constructor
            // read.
            Logging.LogSection(LogSection.SCANNING_CONFIGURATION, LogLevel.TRACE, "The scan schedule row for any (not a specific weekday) after mapping to the temp cached row: " + ScheduleSummary());
        }

        public int ID { get; private set; }
        public bool Enabled { get; private set; }
        public bool Recurring { get; private set; }
        public int RecurringSeconds { get; private set; }
        public int PingTimeout { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the IPs are not pinged prior to scanning
        /// </summary>
        public bool DontPing { get; private set; }
        public bool IgnoreWindows { get; private set; }

        /// <summary>
        /// Gets a value indicating whether known Windows machines are ignored
        /// </summary>
        public bool IgnoreKnownWindows { get; private set; }
        public bool NoSsh { get; private set; }
        public int SshPort { get; private set; }
        public int SipPort { get; private set; }
        public bool SavePingedIP { get; private set; }
        public string CloudId { get; private set; }

        /// <summary>
        /// The prefix of the enabled column name.
        /// </summary>
        protected override string EnabledColumnNamePrefix
        {
            // These four name parts are handed to CachedSchedule for its enabled and schedule
            // columns; changing them changes which columns are read.
            get
            {
                return "any";
            }
        }

        /// <summary>
        /// The suffix of the enabled column name.
        /// </summary>
        protected override string EnabledColumnNameSuffix
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The prefix of the schedule column name.
        /// </summary>
        protected override string ScheduleColumnNamePrefix
        {
            get
            {
                return "any";
            }
        }

        /// <summary>
        /// The suffix of the schedule column name.
        /// </summary>
        protected override string ScheduleColumnNameSuffix
        {
            get
            {
                return "Scan";
            }
        }

        /// <summary>
        /// Returns the IP range as text entries
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> getRange()
        {
            // TsysIPScanRangesCache.IsValid keeps the row only when this sequence has at least one
            // entry.
            return _ipRange;
        }

        public bool InRange(IPAddress address)
        {
            return _ipRange.In(address);
        }

        public bool InRange(string address)
        {
            return _ipRange.In(address);
        }

        public override string ToString()
        {
            return _ipRange.ToString();
        }

        public string ScheduleSummary()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(_ipRange + " Enabled: " + Enabled.ToString() + ", Last Scanned: " + ScanNow.ToString());
            sb.AppendLine("Recurring scan: " + Recurring.ToString() + ", Scan each: " + RecurringSeconds.ToString());
            // DayOfWeek runs Sunday to Saturday, so two header lines are followed by seven day
            // lines, each from GetSchedule.
            foreach (DayOfWeek d in Enum.GetValues(typeof(DayOfWeek)))
            {
                sb.AppendLine("*" + d.ToString() + " " + GetSchedule(d).ToString());
            }

            return sb.ToString();
        }
    }
}
