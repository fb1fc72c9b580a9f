/*
 * Carries an exclusion for DomainName on ServerName, with a comment and an optional reason id;
 * CloudId and OnPremId satisfy ICloudDto.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class WorkgroupOrDomainExclusionDto : ICloudDto
    {
        private int id;
        private string domainName;
        private string serverName;
        private string comment;
        /// <summary>
        /// Null when no reason applies to the entry.
        /// </summary>
        private int? assetExclusionReasonId;
        private string cloudId;

        public WorkgroupOrDomainExclusionDto() { }

        public int Id { get => id; set => id = value; }
        public string DomainName { get => domainName; set => domainName = value; }
        public string ServerName { get => serverName; set => serverName = value; }
        public string Comment { get => comment; set => comment = value; }
        public int? AssetExclusionReasonId { get => assetExclusionReasonId; set => assetExclusionReasonId = value; }

        /// <summary>
        /// Reads through to Id widened to long, so it is 0 rather than null before Id is assigned.
        /// </summary>
        public long? OnPremId => Id;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
