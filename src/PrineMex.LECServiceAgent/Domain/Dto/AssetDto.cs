/*
 * Holds one asset record as plain get/set properties over private fields, with no checks or logic
 * of its own. It implements ICloudDto through CloudId and the derived OnPremId, so one object
 * carries both the local and the cloud identifier.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetDto : ICloudDto
    {
        /// <summary>
        /// Nullable, so an asset object can exist without a local id; while this is null, OnPremId
        /// is null too.
        /// </summary>
        private int? assetId;
        private string assetUnique;
        private string assetName;
        private int assetType;
        private string description;
        /// <summary>
        /// The three Lock flags are stored apart from the values they sit beside; nothing here
        /// stops Description, AssetType or AssetName from changing while a flag is set.
        /// </summary>
        private bool descriptionLock;
        private string ipAddress;
        private bool assetTypeLock;
        private bool assetNameLock;
        private string domain;
        private string scanServer;
        private string fqdn;
        private string macAddress;
        private bool manualMac;
        private AssetCustomDto assetCustom;
        private string cloudId;

        public AssetDto() { }

        public int? AssetId { get => assetId; set => assetId = value; }
        public string AssetUnique { get => assetUnique; set => assetUnique = value; }
        public string AssetName { get => assetName; set => assetName = value; }
        public int AssetType { get => assetType; set => assetType = value; }
        public string Description { get => description; set => description = value; }
        public bool DescriptionLock { get => descriptionLock; set => descriptionLock = value; }
        public string IpAddress { get => ipAddress; set => ipAddress = value; }
        public bool AssetTypeLock { get => assetTypeLock; set => assetTypeLock = value; }
        public bool AssetNameLock { get => assetNameLock; set => assetNameLock = value; }
        public string Domain { get => domain; set => domain = value; }
        public string ScanServer { get => scanServer; set => scanServer = value; }
        public string Fqdn { get => fqdn; set => fqdn = value; }
        public string MacAddress { get => macAddress; set => macAddress = value; }
        public bool ManualMac { get => manualMac; set => manualMac = value; }
        public AssetCustomDto AssetCustom { get => assetCustom; set => assetCustom = value; }
        public string CloudId { get => cloudId; set => cloudId = value; }

        /// <summary>
        /// Recomputed from AssetId on each read and widened to long?, so 42 yields 42 and null
        /// yields null.
        /// </summary>
        public long? OnPremId => AssetId;
    }
}
