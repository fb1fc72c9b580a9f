using System;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// What every scanning target holds, whatever its kind and schedule.
    /// </summary>
    public abstract class ScanningTarget : ICloud
    {
        public int Id { get; set; }

        public string ServerName { get; set; }

        public bool Enabled { get; set; }

        public bool ScanNow { get; set; }

        public DateTime? LastScanned { get; set; }

        public string Description { get; set; }

        public string ErrorText { get; set; }

        public string CloudId { get; set; }

        public DateTime? LastUpdate { get; set; }
    }
}
