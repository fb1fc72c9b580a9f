namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// Schedule on the chosen days, every EveryXvalue units of EveryX.
    /// </summary>
    public class EveryXTimeScanSchedule : IScanSchedule
    {
        public bool Day1 { get; set; }

        public bool Day2 { get; set; }

        public bool Day3 { get; set; }

        public bool Day4 { get; set; }

        public bool Day5 { get; set; }

        public bool Day6 { get; set; }

        public bool Day7 { get; set; }

        public string EveryX { get; set; }

        public decimal EveryXvalue { get; set; }
    }
}
