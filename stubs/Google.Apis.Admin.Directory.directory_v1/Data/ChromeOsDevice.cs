// Stands in for Google.Apis.Admin.Directory.directory_v1.Data.ChromeOsDevice of the generated Admin
// SDK Directory API client (not served): the device fields 099's ChromeOsServiceAgent reads, under
// the JSON names of the API.
using System;
using System.Collections.Generic;
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.Admin.Directory.directory_v1.Data
{
    public class ChromeOsDevice : IDirectResponseSchema
    {
        [JsonProperty("activeTimeRanges")]
        public virtual IList<ActiveTimeRangesData> ActiveTimeRanges { get; set; }

        [JsonProperty("annotatedAssetId")]
        public virtual string AnnotatedAssetId { get; set; }

        [JsonProperty("annotatedLocation")]
        public virtual string AnnotatedLocation { get; set; }

        [JsonProperty("annotatedUser")]
        public virtual string AnnotatedUser { get; set; }

        [JsonProperty("bootMode")]
        public virtual string BootMode { get; set; }

        [JsonProperty("deviceId")]
        public virtual string DeviceId { get; set; }

        [JsonProperty("diskVolumeReports")]
        public virtual IList<DiskVolumeReportsData> DiskVolumeReports { get; set; }

        [JsonProperty("ethernetMacAddress")]
        public virtual string EthernetMacAddress { get; set; }

        [JsonProperty("firmwareVersion")]
        public virtual string FirmwareVersion { get; set; }

        [JsonProperty("lastEnrollmentTime")]
        public virtual DateTime? LastEnrollmentTime { get; set; }

        [JsonProperty("lastSync")]
        public virtual DateTime? LastSync { get; set; }

        [JsonProperty("macAddress")]
        public virtual string MacAddress { get; set; }

        [JsonProperty("meid")]
        public virtual string Meid { get; set; }

        [JsonProperty("model")]
        public virtual string Model { get; set; }

        [JsonProperty("notes")]
        public virtual string Notes { get; set; }

        [JsonProperty("orderNumber")]
        public virtual string OrderNumber { get; set; }

        [JsonProperty("orgUnitPath")]
        public virtual string OrgUnitPath { get; set; }

        [JsonProperty("osVersion")]
        public virtual string OsVersion { get; set; }

        [JsonProperty("platformVersion")]
        public virtual string PlatformVersion { get; set; }

        [JsonProperty("recentUsers")]
        public virtual IList<RecentUsersData> RecentUsers { get; set; }

        [JsonProperty("serialNumber")]
        public virtual string SerialNumber { get; set; }

        [JsonProperty("status")]
        public virtual string Status { get; set; }

        [JsonProperty("supportEndDate")]
        public virtual DateTime? SupportEndDate { get; set; }

        [JsonProperty("systemRamTotal")]
        public virtual long? SystemRamTotal { get; set; }

        [JsonProperty("tpmVersionInfo")]
        public virtual TpmVersionInfoData TpmVersionInfo { get; set; }

        [JsonProperty("willAutoRenew")]
        public virtual bool? WillAutoRenew { get; set; }

        [JsonProperty("etag")]
        public virtual string ETag { get; set; }

        public class ActiveTimeRangesData
        {
            /// <summary>Duration of usage in milliseconds.</summary>
            [JsonProperty("activeTime")]
            public virtual int? ActiveTime { get; set; }

            /// <summary>Date of usage (yyyy-mm-dd).</summary>
            [JsonProperty("date")]
            public virtual string Date { get; set; }
        }

        public class DiskVolumeReportsData
        {
            [JsonProperty("volumeInfo")]
            public virtual IList<VolumeInfoData> VolumeInfo { get; set; }

            public class VolumeInfoData
            {
                [JsonProperty("storageFree")]
                public virtual long? StorageFree { get; set; }

                [JsonProperty("storageTotal")]
                public virtual long? StorageTotal { get; set; }

                [JsonProperty("volumeId")]
                public virtual string VolumeId { get; set; }
            }
        }

        public class RecentUsersData
        {
            [JsonProperty("email")]
            public virtual string Email { get; set; }

            [JsonProperty("type")]
            public virtual string Type { get; set; }
        }

        public class TpmVersionInfoData
        {
            [JsonProperty("family")]
            public virtual string Family { get; set; }

            [JsonProperty("firmwareVersion")]
            public virtual string FirmwareVersion { get; set; }

            [JsonProperty("manufacturer")]
            public virtual string Manufacturer { get; set; }

            [JsonProperty("specLevel")]
            public virtual string SpecLevel { get; set; }

            [JsonProperty("tpmModel")]
            public virtual string TpmModel { get; set; }

            [JsonProperty("vendorSpecific")]
            public virtual string VendorSpecific { get; set; }
        }
    }
}
