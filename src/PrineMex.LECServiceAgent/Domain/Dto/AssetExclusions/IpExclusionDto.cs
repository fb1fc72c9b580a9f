/*
 * Carries an IP exclusion entry with server name, comment and optional reason id; the only derived
 * member is OnPremId, computed from Id.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class IpExclusionDto : ICloudDto
    {
        private int id;
        private string ipAddress;
        private string serverName;
        private string comment;
        /// <summary>
        /// Nullable, so an entry may carry no reason, unlike Id, which defaults to 0 when unset.
        /// </summary>
        private int? assetExclusionReasonId;
        private string cloudId;

        public IpExclusionDto() { }

        public int Id { get => id; set => id = value; }
        public string IpAddress { get => ipAddress; set => ipAddress = value; }
        public string ServerName { get => serverName; set => serverName = value; }
        public string Comment { get => comment; set => comment = value; }
        public int? AssetExclusionReasonId { get => assetExclusionReasonId; set => assetExclusionReasonId = value; }

        /// <summary>
        /// Recomputed from Id on each read, so changing Id changes OnPremId; it is never null.
        /// </summary>
        public long? OnPremId => Id;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
