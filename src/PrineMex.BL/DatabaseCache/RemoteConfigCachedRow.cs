using System;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that represents a cached row from tsysRemoteConfiguration
    /// </summary>
    public class RemoteConfigCachedRow : IRemoteConfigCachedRow, ICachedData<int>
    {
        private static readonly DataEncryption DataEncryption = new DataEncryption();
        private int _id;

        /// <summary>
        /// Constructor which sets the properties of thse row
        /// </summary>
        public RemoteConfigCachedRow(
            int id,
            int category,
            int environment,
            string configurationKey,
            string configurationValue,
            DateTime? lastChanged)
        {
            _id = id;
            // These integers are cast without validation, so an undefined database value becomes
            // an unnamed enum value.
            Category = (ConfigurationCategory)category;
            Environment = (ConfigurationEnvironment)environment;
            ConfigurationKey = configurationKey;
            // Assigning through the property also fills the decrypted value, so ConfigurationKey
            // must already be set for any error log to name it.
            ConfigurationValueInternal = configurationValue;
            LastChanged = lastChanged;
        }

        /// <summary>
        /// Getter which returns the ID of this cached row
        /// </summary>
        public int ID => _id;

        /// <summary>
        /// Getter which returns the Configuration Category
        /// </summary>
        public ConfigurationCategory Category { get; }

        /// <summary>
        /// Getter which returns the Configuration Environment in which this configuration is valid
        /// </summary>
        public ConfigurationEnvironment Environment { get; }

        /// <summary>
        /// Getter which returns the Configuration key
        /// </summary>
        public string ConfigurationKey { get; }

        private string _value;

        /// <summary>
        /// Is used to set to the encrypted or unencrypted configuration value, based on the ConfigurationKey
        /// </summary>
        public string ConfigurationValueInternal
        {
            get => _value;
            set
            {
                _value = value;
                try
                {
                    // A null or whitespace stored value yields a null plaintext; if decryption
                    // fails, the error is logged and the previous plaintext is kept.
                    _internalValue = string.IsNullOrWhiteSpace(_value) ? null : DataEncryption.Decrypt(_value);
                }
                catch (Exception ex)
                {
                    Logging.Error("Error when trying to decrypt remote configurationvalue of [" + ConfigurationKey + "]", ex);
                }
            }
        }

        private string _internalValue;

        /// <summary>
        /// Gets the unencrypted configuration value based on the ConfigurationKey. If it is not encrypted, this will return the plaintext
        /// </summary>
        public string ConfigurationValue
        {
            get => _internalValue;
            set
            {
                _internalValue = value;
                try
                {
                    // An empty plaintext stores null; if encryption fails, the error is logged and
                    // the previous encrypted value is kept.
                    _value = string.IsNullOrEmpty(_internalValue) ? null : DataEncryption.Encrypt(_internalValue);
                }
                catch (Exception ex)
                {
                    Logging.Error("Error when trying to encrypt remote configurationvalue of [" + ConfigurationKey + "]", ex);
                }
            }
        }

        /// <summary>
        /// Getter which returns the date at which this configuration was last changed
        /// </summary>
        public DateTime? LastChanged { get; }
    }
}
