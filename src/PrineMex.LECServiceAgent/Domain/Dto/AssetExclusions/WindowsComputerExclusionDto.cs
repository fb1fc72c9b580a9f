/*
 * Carries an exclusion entry keyed by AssetName and ServerName, with a comment and an optional
 * reason id, and exposes CloudId and OnPremId for ICloudDto.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class WindowsComputerExclusionDto : ICloudDto
    {
        private int id;
        private string assetName;
        private string comment;
        private string serverName;
        /// <summary>
        /// Null means no reason is attached to the entry.
        /// </summary>
        private int? assetExclusionReasonId;
        private string cloudId;

        public WindowsComputerExclusionDto() { }

        public int Id { get => id; set => id = value; }
        public string AssetName { get => assetName; set => assetName = value; }
        public string Comment { get => comment; set => comment = value; }
        public string ServerName { get => serverName; set => serverName = value; }
        public int? AssetExclusionReasonId { get => assetExclusionReasonId; set => assetExclusionReasonId = value; }

        /// <summary>
        /// Widens the int Id to long?; since Id cannot be null, OnPremId reads 0 until Id is set,
        /// and 7 yields 7.
        /// </summary>
        public long? OnPremId => Id;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
