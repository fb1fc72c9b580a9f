using System;

namespace PrineMex.Utilities
{
    /// <summary>
    /// When a scheduled task (cleanup, report mail, deployment) runs next, from its start, interval
    /// and week or month days, all in ticks. The schedule arithmetic is the agent library's
    /// (Ralvorix.Remote.Core.Schedule), which the agent uses for its scan times.
    /// </summary>
    public sealed class Schedule
    {
        private readonly Ralvorix.Remote.Core.Schedule _schedule;

        private Schedule(Ralvorix.Remote.Core.Schedule schedule)
        {
            _schedule = schedule;
        }

        /// <summary>
        /// A non-positive interval means one run at start; otherwise runs repeat every interval,
        /// on the given week days (bit 0 Sunday) or month days (bit 0 the 1st) when set.
        /// </summary>
        public static Schedule CreateSchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
        {
            return new Schedule(Ralvorix.Remote.Core.Schedule.CreateSchedule(start, interval, weekDays, monthDays));
        }

        public long getNextSchedule(long lastExecute)
        {
            return _schedule.getNextSchedule(lastExecute);
        }

        public long getNextSchedule(long lastExecute, long now)
        {
            return _schedule.getNextSchedule(lastExecute, now);
        }

        public DateTime getNextSchedule(DateTime lastExecute)
        {
            return _schedule.getNextSchedule(lastExecute);
        }

        public DateTime getNextSchedule(DateTime lastExecute, DateTime now)
        {
            return _schedule.getNextSchedule(lastExecute, now);
        }
    }
}
