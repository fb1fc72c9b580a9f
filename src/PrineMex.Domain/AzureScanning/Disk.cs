using System.Collections.Generic;
using System;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by DiskMap.
    /// </summary>
    public class Disk
    {
        public int Id { get; set; }

        public string AzureId { get; set; }

        public int ResourceGroupId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        public string CreationMethod { get; set; }

        public string OsType { get; set; }

        public int? DiskSizeGb { get; set; }

        public string StorageAccountType { get; set; }

        public string CreationSourceType { get; set; }

        public DateTime? TimeCreated { get; set; }

        public string ZonesInternal { get; set; }

        /// <summary>
        /// The availability zones of the disk, kept in ZonesInternal (not stored themselves).
        /// </summary>
        public IList<string> Zones
        {
            get => AzureText.ToList(ZonesInternal);
            set => ZonesInternal = AzureText.FromList(value);
        }

        /// <summary>
        /// The resource's tags, kept in TagsInternal (not stored themselves).
        /// </summary>
        public IDictionary<string, string> Tags
        {
            get => AzureText.ToDictionary(TagsInternal);
            set => TagsInternal = AzureText.FromDictionary(value);
        }
    }
}
