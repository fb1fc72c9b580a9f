/*
 * Holds an exclusion reference: its ExclusionType, its cloud id and its local Id, with OnPremId
 * derived from Id.
 */
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class ExclusionDto : ICloudDto
    {
        private ExclusionType exclusionType;
        private string cloudId;
        private int id;

        public ExclusionDto() { }

        public ExclusionType ExclusionType { get => exclusionType; set => exclusionType = value; }
        public string CloudId { get => cloudId; set => cloudId = value; }
        public int Id { get => id; set => id = value; }

        /// <summary>
        /// Id is a non-nullable int, so OnPremId is never null and reads 0 while Id is unset.
        /// </summary>
        public long? OnPremId => Id;
    }
}
