/*
 * Carries an exclusion entry for one AssetTypeId across the servers listed in ServerNames, with a
 * comment and an optional reason id.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetTypeExclusionDto : ICloudDto
    {
        private int id;
        private int assetTypeId;
        /// <summary>
        /// The array reference is returned as is, so a caller editing the returned array changes
        /// this object; null and empty are both possible.
        /// </summary>
        private string[] serverNames;
        private string comment;
        private int? assetExclusionReasonId;
        private string cloudId;

        public AssetTypeExclusionDto() { }

        public int Id { get => id; set => id = value; }
        public int AssetTypeId { get => assetTypeId; set => assetTypeId = value; }
        public string[] ServerNames { get => serverNames; set => serverNames = value; }
        public string Comment { get => comment; set => comment = value; }
        public int? AssetExclusionReasonId { get => assetExclusionReasonId; set => assetExclusionReasonId = value; }

        public long? OnPremId => Id;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
