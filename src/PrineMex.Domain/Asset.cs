using System;
using System.Collections.Generic;
using PrineMex.Domain.WindowsCluster;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetMap.
    /// </summary>
    public class Asset
    {
        public int Id { get; set; }

        public string AssetUnique { get; set; }

        public string Domain { get; set; }

        public string Username { get; set; }

        public string Userdomain { get; set; }

        public string FQDN { get; set; }

        public string IPAddress { get; set; }

        public decimal? IPNumeric { get; set; }

        public decimal? SiteID { get; set; }

        public string Scanserver { get; set; }

        public string OScode { get; set; }

        public decimal? SP { get; set; }

        public string Description { get; set; }

        public bool? Descriptionlock { get; set; }

        public PrineMex.Utilities.BaseClasses.AssetTypes Assettype { get; set; }

        public bool? AssetTypeLock { get; set; }

        public string AssetName { get; set; }

        public bool? AssetNameLock { get; set; }

        public string Mac { get; set; }

        public DateTime? Firstseen { get; set; }

        public DateTime? Lastseen { get; set; }

        public DateTime? Lasttried { get; set; }

        public DateTime? Lasttriggered { get; set; }

        public DateTime? LastScheduled { get; set; }

        public DateTime? LastActiveScan { get; set; }

        public DateTime? LastIPScan { get; set; }

        public DateTime? LastLsPush { get; set; }

        public DateTime? LastSaved { get; set; }

        public DateTime? LastPerformanceScan { get; set; }

        public decimal? Uptime { get; set; }

        public decimal? Memory { get; set; }

        public decimal? NrProcessors { get; set; }

        public string Processor { get; set; }

        public string ServiceVersion { get; set; }

        public string LsPushVersion { get; set; }

        public DateTime? lastWorkgroupScan { get; set; }

        public int LocationID { get; set; }

        public bool ManualMAC { get; set; }

        public DateTime LastChanged { get; set; }

        public DateTime? LastLsFallBack { get; set; }

        public string BuildNumber { get; set; }

        public string Version { get; set; }

        public string LsAgentVersion { get; set; }

        public DateTime? LastLsAgent { get; set; }

        public DateTime? LastSccmScan { get; set; }

        public DateTime? LastAssetRadarScan { get; set; }

        public PrineMex.Domain.Enums.HostType? HostType { get; set; }

        public PrineMex.Domain.Enums.ScannedBy ScannedBy { get; set; }

        public string CloudId { get; set; }

        public virtual ICollection<Antivirus> Antiviruses { get; set; } = new List<Antivirus>();

        public virtual ICollection<SnmpInfo> SnmpInfos { get; set; } = new List<SnmpInfo>();

        public virtual List<AssetMacAddress> AssetMacAddresses { get; set; } = new List<AssetMacAddress>();

        public virtual List<Operatingsystem> Operatingsystems { get; set; } = new List<Operatingsystem>();

        public virtual List<AssetCustom> AssetCustom { get; set; }

        public virtual ICollection<AssetUserRelation> AssetUserRelations { get; set; } = new List<AssetUserRelation>();

        public virtual ICollection<WindowsClusterNode> WindowsClusterNodes { get; set; } = new List<WindowsClusterNode>();

        /// <summary>
        /// The key that tells one asset from another (tblAssets.AssetUnique), built from what a scan knows of it:
        /// "domain\\name\\site" for a machine with a domain (and Azure's name alone), else its MAC address, its
        /// "IP\\site", its unique id, its serial number or its name, in that order; a new GUID when it has none.
        /// </summary>
        public static string CreateAssetUnique(PrineMex.Utilities.BaseClasses.AssetTypes assettype, string domain = null, string computerName = null,
            string mac = null, string ipaddress = null, string manufacturer = null, string serialNumber = null, string uniqueId = null,
            string siteId = null, PrineMex.Domain.Enums.HostType hosttype = PrineMex.Domain.Enums.HostType.Unknown)
        {
            var site = string.IsNullOrWhiteSpace(siteId) ? "1" : siteId;
            if (!string.IsNullOrWhiteSpace(domain) && !string.IsNullOrWhiteSpace(computerName))
                return domain + "\\" + computerName + "\\" + site;
            if (hosttype == PrineMex.Domain.Enums.HostType.Azure && !string.IsNullOrWhiteSpace(computerName))
                return computerName;
            if (!string.IsNullOrWhiteSpace(mac))
                return mac.ToUpperInvariant();
            if (!string.IsNullOrWhiteSpace(ipaddress))
                return ipaddress + "\\" + site;
            if (!string.IsNullOrWhiteSpace(uniqueId))
                return uniqueId;
            if (!string.IsNullOrWhiteSpace(serialNumber))
                return serialNumber;
            if (!string.IsNullOrWhiteSpace(computerName))
                return computerName;
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The values of tblAssetCustom.State.
        /// </summary>
        public enum AssetState
        {
            Active = 1,
            Inactive = 2
        }
    }
}
