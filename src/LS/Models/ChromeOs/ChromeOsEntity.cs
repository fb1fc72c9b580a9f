using System;

namespace LS.Models.ChromeOs
{
    /// <summary>
    /// A Chrome OS device from the Google admin directory (table ChromeOs), scanned as an asset.
    /// Username, Userdomain and Displayname are the Active Directory user whose e-mail address is
    /// the device's annotated user, when there is one.
    /// </summary>
    public class ChromeOsEntity
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string AnnotatedAssetId { get; set; }
        public string AnnotatedLocation { get; set; }
        public string AnnotatedUser { get; set; }
        public string BootMode { get; set; }
        public string DeviceId { get; set; }
        public string EthernetMacAddress { get; set; }
        public string FirmwareVersion { get; set; }
        public DateTime? LastEnrollmentTime { get; set; }
        public DateTime? LastSync { get; set; }
        public string MacAddress { get; set; }
        public string Meid { get; set; }
        public string Model { get; set; }
        public string Notes { get; set; }
        public string OrderNumber { get; set; }
        public string OrgUnitPath { get; set; }
        public string OsVersion { get; set; }
        public string PlatformVersion { get; set; }
        public string SerialNumber { get; set; }
        public string Status { get; set; }
        public DateTime? SupportEndDate { get; set; }
        public long? SystemRamTotal { get; set; }
        public bool? WillAutoRenew { get; set; }
        public DateTime LastChanged { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string Displayname { get; set; }
    }
}
