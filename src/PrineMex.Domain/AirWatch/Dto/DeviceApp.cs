namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// One application installed on an AirWatch device.
    /// </summary>
    public class DeviceApp
    {
        public string ApplicationName { get; set; }

        public string Version { get; set; }

        public string BuildVersion { get; set; }

        public string Status { get; set; }

        public int? Size { get; set; }

        public string ApplicationIdentifier { get; set; }

        public string Type { get; set; }

        public bool? IsManaged { get; set; }
    }
}
