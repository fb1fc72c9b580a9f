using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemScheduleMap.
    /// </summary>
    public class SystemSchedule
    {
        public int ScheduleId { get; set; }

        public string ScheduleName { get; set; }

        public DateTime StartTime { get; set; }

        public long? Interval { get; set; }

        public byte? WeekDays { get; set; }

        public int? MonthDays { get; set; }

        public string ExecutionMode { get; set; }
    }
}
