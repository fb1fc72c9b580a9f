using System;

namespace LS.Widgets
{
    /// <summary>
    /// The time chart widget's periods.
    /// </summary>
    public static class TimeChart
    {
        /// <summary>
        /// The period a time chart covers; Custom uses the widget's own start and end date.
        /// </summary>
        public enum TimeRange
        {
            Custom = 0,
            Last24Hours = 1,
            Today = 2,
            Yesterday = 3,
            ThisWeek = 4,
            Last7Days = 5,
            ThisMonth = 6,
            Last30Days = 7,
            ThisYear = 8,
            Last12Months = 9,
            PreviousYear = 10,
            Last5Years = 11
        }

        /// <summary>
        /// Start (inclusive) and end (exclusive) of a period, relative to now; the week starts on
        /// the given day.
        /// </summary>
        public static void GetPeriod(TimeRange range, DateTime now, DayOfWeek firstDayOfWeek, out DateTime start, out DateTime end)
        {
            DateTime today = now.Date;
            end = today.AddDays(1);
            switch (range)
            {
                case TimeRange.Last24Hours:
                    start = now.AddHours(-24);
                    end = now;
                    break;
                case TimeRange.Yesterday:
                    start = today.AddDays(-1);
                    end = today;
                    break;
                case TimeRange.ThisWeek:
                    start = today.AddDays(-(((int)today.DayOfWeek - (int)firstDayOfWeek + 7) % 7));
                    break;
                case TimeRange.Last7Days:
                    start = today.AddDays(-6);
                    break;
                case TimeRange.ThisMonth:
                    start = new DateTime(today.Year, today.Month, 1);
                    break;
                case TimeRange.Last30Days:
                    start = today.AddDays(-29);
                    break;
                case TimeRange.ThisYear:
                    start = new DateTime(today.Year, 1, 1);
                    break;
                case TimeRange.Last12Months:
                    start = new DateTime(today.Year, today.Month, 1).AddMonths(-11);
                    break;
                case TimeRange.PreviousYear:
                    start = new DateTime(today.Year - 1, 1, 1);
                    end = new DateTime(today.Year, 1, 1);
                    break;
                case TimeRange.Last5Years:
                    start = new DateTime(today.Year - 4, 1, 1);
                    break;
                default:
                    start = today;
                    break;
            }
        }
    }
}
