/*
 * Cloud data object for a server, holding its cloud id, name and property updates; OnPremId is
 * always 0.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AsServerDto : ICloudDto
    {
        public Dictionary<string, object> PropertiesToUpdate { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => 0L;
        public string ServerName { get; set;}
    }
}
