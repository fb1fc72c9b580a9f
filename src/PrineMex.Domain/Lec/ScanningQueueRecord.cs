namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Entity mapped by ScanningQueueRecordMap.
    /// </summary>
    public class ScanningQueueRecord
    {
        public long Id { get; set; }

        public string Target { get; set; }

        public string ScanServer { get; set; }

        public bool Priority { get; set; }

        public int ScanType { get; set; }

        public string IpAddress { get; set; }

        /// <summary>
        /// The stage that ScanType stands for; read-only, so not a column.
        /// </summary>
        public ScanProgressTypeDetails ScanProgressTypeDetails
        {
            get { return new ScanProgressTypeDetails((ScanProgressType)this.ScanType); }
        }

        /// <summary>
        /// Whether a user started the scan from the web console: those entries are queued with
        /// priority.
        /// </summary>
        public bool ActiveFromApp => Priority;
    }
}
