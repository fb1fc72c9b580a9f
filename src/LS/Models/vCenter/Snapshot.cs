using System;

namespace LS.Models.vCenter
{
    /// <summary>
    /// A snapshot of a VMware guest.
    /// </summary>
    public class Snapshot
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
