using System;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// Entity mapped by AirWatchApplicationMap.
    /// </summary>
    public class AirWatchApplication
    {
        public int Id { get; set; }

        public int AirWatchDeviceId { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public string BuildVersion { get; set; }

        public string Status { get; set; }

        public int? Size { get; set; }

        public string ApplicationIdentifier { get; set; }

        public string Type { get; set; }

        public bool? IsManaged { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
