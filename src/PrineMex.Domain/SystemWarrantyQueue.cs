using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemWarrantyQueueMap.
    /// </summary>
    public class SystemWarrantyQueue : ICloud
    {
        public int AssetId { get; set; }

        public DateTime TimeStamp { get; set; }

        public string CloudId { get; set; }
    }
}
