using PrineMex.Domain.Enums;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by ScannedItemIntervalMap.
    /// </summary>
    public class ScannedItemInterval
    {
        public WaitTimeType ScannedItemIntervalType { get; set; }

        public decimal WaitDays { get; set; }

        public bool? Trackchanges { get; set; }
    }
}
