using System;

namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// Weekly schedule: the days a target is scanned and the time on each day.
    /// </summary>
    public class ScanScheduleBase : IScanSchedule
    {
        public bool Day1 { get; set; }

        public bool Day2 { get; set; }

        public bool Day3 { get; set; }

        public bool Day4 { get; set; }

        public bool Day5 { get; set; }

        public bool Day6 { get; set; }

        public bool Day7 { get; set; }

        public DateTime Day1Time { get; set; }

        public DateTime Day2Time { get; set; }

        public DateTime Day3Time { get; set; }

        public DateTime Day4Time { get; set; }

        public DateTime Day5Time { get; set; }

        public DateTime Day6Time { get; set; }

        public DateTime Day7Time { get; set; }
    }
}
