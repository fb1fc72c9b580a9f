/*
 * Describes a domain or workgroup and the credential mappings attached to it; the mapping list
 * starts out empty.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    public class DomainCredentialDto : ICloudDto
    {
        public DomainCredentialDto()
        {
        }

        public string DomainName { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Derived from Id, so it is read-only and never null.
        /// </summary>
        public long? OnPremId { get => Id; }
        public string CloudId { get; set; }
        public bool IsWorkGroup { get; set; }

        public List<SystemCredentialMappingDto> Credentials { get; set; } = new List<SystemCredentialMappingDto>();
    }
}
