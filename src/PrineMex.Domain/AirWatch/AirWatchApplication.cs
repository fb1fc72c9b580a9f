using PrineMex.Domain.AirWatch.Dto;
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

        public AirWatchApplication()
        {
        }

        /// <summary>
        /// The application as the AirWatch REST API described it.
        /// </summary>
        public AirWatchApplication(DeviceApp application)
        {
            Name = application.ApplicationName;
            Version = application.Version;
            BuildVersion = application.BuildVersion;
            Status = application.Status;
            Size = application.Size;
            ApplicationIdentifier = application.ApplicationIdentifier;
            Type = application.Type;
            IsManaged = application.IsManaged;
        }

        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }
    }
}
