/*
 * Computes when a job should next run, from its last run time and optionally the current time,
 * with all times as DateTime tick counts. CreateSchedule picks one of three nested implementations
 * from the interval and the day masks, and callers then ask the returned object for the next slot.
 * OneTimeSchedule and WeeklyMonthlySchedule signal that no run is due by returning 0, which the
 * DateTime overloads turn into DateTime.MinValue.
 */
using System;

namespace Ralvorix.Remote.Core
{
    ////
    //Using this class, you can schedule Ralvorix to scan at set intervals.
    //Parameters are expressed in Ticks, because Ticks are used by DateTime
    ////
    public abstract class Schedule
    {
        private static readonly long oneDay = new TimeSpan(1, 0, 0, 0).Ticks;
        private static readonly long twoDays = new TimeSpan(2, 0, 0, 0).Ticks;
        private static readonly long oneHour = new TimeSpan(0, 1, 0, 0).Ticks;

        public abstract long getNextSchedule(long lastExecute);
        public abstract long getNextSchedule(long lastExecute, long now);

        public DateTime getNextSchedule(DateTime lastExecute)
        {
            return new DateTime(getNextSchedule(lastExecute.Ticks));
        }

        public DateTime getNextSchedule(DateTime lastExecute, DateTime now)
        {
            return new DateTime(getNextSchedule(lastExecute.Ticks, now.Ticks));
        }

        /// <summary>
        /// An interval of zero or less means a single run at start; otherwise, masks that allow
        /// every day get the interval-only schedule.
        /// </summary>
        public static Schedule CreateSchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
        {
            if (interval <= 0)
                return new OneTimeSchedule(start);

            // A weekDays value of 0xff, 0x7f or 0 allows every weekday. A monthDays value of
            // 0x7fffffff sets days 1 to 31, and 0xbfffffff clears day 31 but sets the last-day
            // bit, which still covers day 31 because day 31 is always the last day of its month.
            if ((weekDays == 0xff || weekDays == 0x7f || weekDays == 0) && (monthDays == uint.MaxValue || monthDays == ~0x80000000 || monthDays == 0xbfffffff || monthDays == 0))
                return new SimpleIntervalSchedule(start, interval);
            else
                return new WeeklyMonthlySchedule(start, interval, weekDays, monthDays);
        }



        #region OneTimeSchedule
        class OneTimeSchedule : Schedule
        {
            private static readonly long margin = new TimeSpan(0, 24, 0, 0).Ticks;
            private readonly long time;

            public OneTimeSchedule(long time)
            {
                this.time = time;
            }

            /// <summary>
            /// Returns 0 once the job has run at or after its time, so it fires at most once.
            /// </summary>
            public override long getNextSchedule(long lastExecute)
            {
                if (lastExecute >= time)
                    return 0;
                return time;
            }

            public override long getNextSchedule(long lastExecute, long now)
            {
                long nextRun = getNextSchedule(lastExecute);
                // A one-time run whose time lies more than a day before now is dropped instead of
                // being run late.
                if (nextRun >= now - margin)
                    return nextRun;
                return 0;
            }
        }
        #endregion

        #region SimpleIntervalSchedule
        class SimpleIntervalSchedule : Schedule
        {
            private readonly long start;
            private readonly long interval;
            private readonly long margin;

            public SimpleIntervalSchedule(long start, long interval)
            {
                this.start = start;
                this.interval = interval;
                // The margin is a quarter of the interval, capped at one hour for intervals up to
                // two days and at one day above that; an interval of 6 hours gives 1.5 hours,
                // which is capped to 1 hour.
                margin = interval / 4;
                long daymargin = (interval > twoDays ? oneDay : oneHour);
                if (margin > daymargin)
                    margin = daymargin;
            }

            public override long getNextSchedule(long lastExecute)
            {
                return getNextSchedule(lastExecute, 0);
            }

            public override long getNextSchedule(long lastExecute, long now)
            {
                // Rounds lastExecute up to a slot boundary, and a run just before a slot counts
                // for that slot. With start 0, an interval of 6h and a margin of 1h, lastExecute
                // 7h gives 12h, while 11.5h falls within the margin of 12h and so gives 18h.
                long nextRun = start + interval * (long)Math.Ceiling((double)(lastExecute - start) / interval);
                if (nextRun < lastExecute + margin)
                    nextRun += interval;
                // A job that has never run, with lastExecute 0 or any time before start, lands on
                // start itself.
                if (nextRun < start)
                    nextRun = start;
                if (now > 0)
                {
                    // upperLimit is the slot just before now if now is still within the margin
                    // after it, and otherwise the next slot, so missed slots are skipped. With
                    // lastExecute 0 and now at 20h the result is 24h, but now at 18.5h gives 18h.
                    long upperLimit = start + interval * (long)Math.Ceiling((double)(now - start) / interval);
                    if (now < upperLimit + margin - interval)
                        upperLimit -= interval;
                    if (nextRun < upperLimit)
                        nextRun = upperLimit;
                }
                return nextRun;
            }
        }
        #endregion

        #region WeeklyMonthlySchedule
        class WeeklyMonthlySchedule : Schedule
        {
            private readonly long start;
            private readonly long interval;
            private readonly bool[] monthDays = new bool[31];
            private readonly bool[] weekDays = new bool[7];
            private readonly bool lastDayOfMonth;
            private readonly long margin;

            public WeeklyMonthlySchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
            {
                this.start = start;
                this.interval = interval;
                margin = interval / 4;
                if (margin > oneDay)
                    margin = oneDay;
                // Bit 0 of weekDays is Sunday, matching DayOfWeek, and a value of 0 or 128 is
                // treated as every day.
                uint wds = (uint)(weekDays == 0 || weekDays == 128 ? 255 : weekDays);
                for (int i = 0; i < this.weekDays.Length; i++)
                {
                    this.weekDays[i] = ((wds & 1) == 1);
                    wds >>= 1;
                }
                // Bits 0 to 30 select days 1 to 31, and bit 31, which is left after 31 shifts,
                // marks the last day of any month; a value of 0 selects everything.
                uint mds = (monthDays == 0) ? uint.MaxValue : monthDays;
                for (int i = 0; i < this.monthDays.Length; i++)
                {
                    this.monthDays[i] = ((mds & 1) == 1);
                    mds >>= 1;
                }
                lastDayOfMonth = ((mds & 1) == 1);
            }

            public override long getNextSchedule(long lastExecute)
            {
                return getNextSchedule(lastExecute, 0);
            }

            public override long getNextSchedule(long lastExecute, long now)
            {
                long nextRun = start + interval * (long)Math.Ceiling((double)(lastExecute - start) / interval);
                if (nextRun < lastExecute + margin)
                    nextRun += interval;
                if (nextRun < start)
                    nextRun = start;
                if (now > 0)
                {
                    long upperLimit = start + interval * (long)Math.Ceiling((double)(now - start) / interval);
                    if (now < upperLimit + margin - interval)
                        upperLimit -= interval;
                    if (nextRun < upperLimit)
                        nextRun = upperLimit;
                }
                // Walks forward at most 367 times, each time jumping to the first slot on a later
                // calendar day, and returns 0 if no day matches.
                for (int i = 0; i <= 366; i++)
                {
                    DateTime dt = new DateTime(nextRun);
                    if (weekDays[(int)dt.DayOfWeek] &&
                        (monthDays[dt.Day - 1] || (lastDayOfMonth && DateTime.DaysInMonth(dt.Year, dt.Month) == dt.Day)))
                        return nextRun;
                    // Adds whole intervals until midnight is passed: at 10:00 with a 6-hour
                    // interval, 14 hours remain, which rounds up to 3 intervals and gives 04:00
                    // the next day.
                    nextRun += interval * (long)Math.Ceiling((double)(oneDay - dt.TimeOfDay.Ticks) / interval);
                }
                // error
                return 0;
            }
        }
        #endregion
    }
}
