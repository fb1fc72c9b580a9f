using System;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by SnapshotMap.
    /// </summary>
    public class Snapshot
    {
        public int Id { get; set; }

        public string InternalKey { get; set; }

        public string Name { get; set; }

        public DateTime CreateTime { get; set; }

        public int GuestId { get; set; }
    }
}
