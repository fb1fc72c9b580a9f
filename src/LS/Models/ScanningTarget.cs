using System;

namespace LS.Models
{
    /// <summary>
    /// What every cloud scanning target (AWS region, Azure, Intune, Office 365, AirWatch,
    /// Chrome OS, SCCM) holds, as the scanning service's EF maps name it: the scanning server
    /// that scans it, its schedule, the last scan and its error.
    /// </summary>
    public class ScanningTarget
    {
        public int Id { get; set; }
        public bool Enabled { get; set; }
        public DateTime? LastScanned { get; set; }
        public bool ScanNow { get; set; }
        public string ErrorText { get; set; }
        public string ServerName { get; set; }
        public int? ScheduleId { get; set; }
        public string Description { get; set; }
        public string CloudId { get; set; }

        /// <summary>
        /// Id and ServerName under the names the credential pages give them.
        /// </summary>
        public int ScanningTargetId
        {
            get { return Id; }
        }

        public string Servername
        {
            get { return ServerName; }
        }
    }
}
