namespace LS.Models.Intune
{
    /// <summary>
    /// An app Intune reports as installed on managed devices (table IntuneApplications).
    /// </summary>
    public class IntuneApplication
    {
        public int Id { get; set; }
        public string IntuneId { get; set; }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public long? SizeInByte { get; set; }
        public int? DeviceCount { get; set; }
    }
}
