using PrineMex.Domain;

namespace PrineMex.Domain.AssetExclusion
{
    /// <summary>
    /// Entity mapped by AssetTypeExcludeMap.
    /// </summary>
    public class AssetTypeExclude
    {
        public AssetTypeExclude()
        {
        }

        /// <summary>
        /// The exclusion of one asset type on one scanning server.
        /// </summary>
        public AssetTypeExclude(string serverName, int assetTypeId)
        {
            ServerName = serverName;
            AssetTypeId = assetTypeId;
        }

        public int Id { get; set; }

        public int AssetTypeId { get; set; }

        public string ServerName { get; set; }

        public string Comment { get; set; }

        public int? AssetExclusionReasonId { get; set; }

        public string CloudId { get; set; }

        public virtual AssetType AssetType { get; set; }

        public virtual AssetExclusionReason AssetExclusionReason { get; set; }
    }
}
