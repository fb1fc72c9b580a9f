namespace LS.Models
{
    /// <summary>
    /// A report (tsysreports): Reportquery is the name of its view, Total its row count.
    /// </summary>
    public class Report
    {
        public string Reportquery { get; set; }
        public string ReportTitle { get; set; }
        public int Total { get; set; }
    }
}
