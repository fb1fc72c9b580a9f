using System.Collections.Generic;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// A snapshot of the scanning queue: the first rows and the totals per queue.
    /// </summary>
    public class ScanningQueueMessage : LecObject
    {
        public List<ScanningQueueRecord> Data { get; } = new List<ScanningQueueRecord>();

        public int TotalInIpQueue { get; set; }

        public int TotalInWindowsQueue { get; set; }
    }
}
