using System;

namespace PrineMex.Domain.ChromeOs
{
    /// <summary>
    /// Entity mapped by ChromeOsActiveTimeRangeMap.
    /// </summary>
    public class ChromeOsActiveTimeRange
    {
        public int Id { get; set; }

        public int ChromeOsId { get; set; }

        public int? ActiveTime { get; set; }

        public DateTime? Date { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
