using System;

namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// Weekly schedule that can also repeat after a wait (in minutes or hours).
    /// </summary>
    public class RecurringScanSchedule : IScanSchedule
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

        public bool Recurring { get; set; }

        public bool Minutes { get; set; }

        public int Waittime { get; set; }
    }
}
