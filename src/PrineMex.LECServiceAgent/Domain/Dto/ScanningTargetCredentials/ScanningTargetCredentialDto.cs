/*
 * Links one scanning target, known by both its int id and its cloud id, to a list of credential
 * mappings.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    public class ScanningTargetCredentialDto : ICloudDto
    {
        public ScanningTargetCredentialDto()
        {
        }

        public int ScanningTargetId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Mirrors Id, not ScanningTargetId, so it is never null.
        /// </summary>
        public long? OnPremId { get => Id; }
        public string CloudId { get; set; }
        public string ScanningTargetCloudId { get; set; }
        public List<SystemCredentialMappingDto> Credentials { get; set; } = new List<SystemCredentialMappingDto>();
    }
}
