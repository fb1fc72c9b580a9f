using System;

namespace PrineMex.Domain.Linux
{
    /// <summary>
    /// Entity mapped by LinuxSystemMap.
    /// </summary>
    public class LinuxSystem
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public string OsRelease { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
