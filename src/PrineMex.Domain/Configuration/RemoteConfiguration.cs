using System;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Encryption;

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

        /// <summary>
        /// The plain value; it is stored encrypted in ConfigurationValueInternal, as the service's
        /// remote configuration cache reads it.
        /// </summary>
        public string ConfigurationValue
        {
            get => string.IsNullOrWhiteSpace(ConfigurationValueInternal) ? null : Encryption.Decrypt(ConfigurationValueInternal);
            set => ConfigurationValueInternal = string.IsNullOrEmpty(value) ? null : Encryption.Encrypt(value);
        }

        private static readonly DataEncryption Encryption = new DataEncryption();
    }
}
