/*
 * Attaches credential mappings to one Windows asset named by the AssetUnique string; OnPremId is a
 * read-only copy of Id and is never null.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    public class UniqueWindowsCredentialDto : ICloudDto
    {
        public UniqueWindowsCredentialDto()
        {
        }

        public string AssetUnique { get; set; }
        public int Id { get; set; }
        public long? OnPremId { get => Id; }
        public string CloudId { get; set; }
        public List<SystemCredentialMappingDto> Credentials { get; set; } = new List<SystemCredentialMappingDto>();
    }
}
