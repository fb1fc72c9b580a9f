using System;

namespace LS.Models.ChromeOs
{
    /// <summary>
    /// How long a Chrome OS device was in use on a day; ActiveTime in milliseconds.
    /// </summary>
    public class ChromeOsActiveTimeRange
    {
        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public DateTime? Date { get; set; }
        public int? ActiveTime { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
