using System;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Configuration
{
    /// <summary>
    /// Entity mapped by RemoteConfigurationMap.
    /// </summary>
    public class RemoteConfiguration
    {
        public int Id { get; set; }

        public ConfigurationCategory Category { get; set; }

        public ConfigurationEnvironment Environment { get; set; }

        public string ConfigurationKey { get; set; }

        public string ConfigurationValueInternal { get; set; }

        public DateTime? LastChanged { get; set; }

        public string ConfigurationValue
        {
            get => ConfigurationValueInternal;
            set => ConfigurationValueInternal = value;
        }
    }
}
