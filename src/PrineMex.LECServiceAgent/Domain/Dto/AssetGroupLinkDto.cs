/*
 * Links one asset to one group by their ids; RelationId is the link's own local id and feeds
 * OnPremId.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetGroupLinkDto : ICloudDto
    {
        private long relationId;
        private int assetId;
        private int assetGroupId;
        private string cloudId;

        public AssetGroupLinkDto() { }

        public long RelationId { get => relationId; set => relationId = value; }
        public int AssetId { get => assetId; set => assetId = value; }
        public int AssetGroupId { get => assetGroupId; set => assetGroupId = value; }

        /// <summary>
        /// RelationId is already a long, so OnPremId passes it through unchanged and is never null.
        /// </summary>
        public long? OnPremId => RelationId;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
