using System;
using System.Data;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A cached row with a weekly scan schedule: for day 1 (Monday) to 7 (Sunday) an enabled flag and a time of day,
    /// read from the columns named prefix + day number + suffix. The row is due when scan-now is set, or when today
    /// is enabled, today's time has passed and the last scan came before it.
    /// </summary>
    public abstract class CachedSchedule
    {
        private readonly bool[] _enabled = new bool[8];
        private readonly TimeSpan?[] _times = new TimeSpan?[8];

        protected CachedSchedule(DataRow row, DateTime? lastScan, bool scanNow)
        {
            LastScan = lastScan;
            ScanNow = scanNow;
            for (var day = 1; day <= 7; day++)
            {
                var enabled = EnabledColumnNamePrefix + day + EnabledColumnNameSuffix;
                var time = ScheduleColumnNamePrefix + day + ScheduleColumnNameSuffix;
                if (row.Table.Columns.Contains(enabled))
                    _enabled[day] = Utils.FixDbNull<bool>(row[enabled]);
                if (row.Table.Columns.Contains(time))
                    _times[day] = Utils.FixDbNullNullableDateTime(row[time])?.TimeOfDay;
            }
        }

        public DateTime? LastScan { get; }

        public bool ScanNow { get; }

        protected abstract string EnabledColumnNamePrefix { get; }

        protected abstract string EnabledColumnNameSuffix { get; }

        protected abstract string ScheduleColumnNamePrefix { get; }

        protected abstract string ScheduleColumnNameSuffix { get; }

        /// <summary>
        /// The time of day the row is scheduled on the given day; null when that day is not enabled.
        /// </summary>
        public TimeSpan? GetSchedule(DayOfWeek day)
        {
            var index = day == DayOfWeek.Sunday ? 7 : (int)day;
            return _enabled[index] ? _times[index] : null;
        }

        public bool IsScheduledNow(DateTime now)
        {
            if (ScanNow)
                return true;
            var day = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
            if (!_enabled[day] || !_times[day].HasValue)
                return false;
            var due = now.Date + _times[day].Value;
            return now >= due && (!LastScan.HasValue || LastScan.Value < due);
        }
    }
}
