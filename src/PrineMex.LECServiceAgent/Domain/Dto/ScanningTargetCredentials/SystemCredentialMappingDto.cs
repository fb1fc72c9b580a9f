/*
 * One credential assignment with a priority, identified on-premises by CredId rather than by its
 * own Id.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    public class SystemCredentialMappingDto : ICloudDto
    {
        public SystemCredentialMappingDto()
        {
        }

        public int Id { get; set; }

        public int CredId { get; set; }
        public int Priority { get; set; }
        public long? OnPremId { get => CredId; }

        /// <summary>
        /// Json.NET serializes this under the name credCloudId rather than CloudId.
        /// </summary>
        [JsonProperty(PropertyName = "credCloudId")]
        public string CloudId { get; set; }
    }
}
