using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemLastCloudSyncDatesMap.
    /// </summary>
    public class SystemLastCloudSyncDates
    {
        public int Id { get; set; }

        public DateTime? LastScanSyncDate { get; set; }
    }
}
