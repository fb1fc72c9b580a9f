using System.Configuration;

namespace PrineMex.LECServiceAgent.Utilities
{
    /// <summary>
    /// App settings of the cloud sync that are read on every use.
    /// </summary>
    public static class AppSettingsManager
    {
        public const string CSDSDataStoreKinesisPartitionKeySettingsEnabled = "Enabled";

        private const string CSDSDataStoreKinesisPartitionKeySettingsKey = "CSDSDataStoreKinesisPartitionKey";

        /// <summary>
        /// Whether the partition keys of the rows sent are also logged ("Enabled") or not.
        /// </summary>
        public static string GetCSDSDataStoreKinesisPartitionKeySettings()
        {
            return ConfigurationManager.AppSettings[CSDSDataStoreKinesisPartitionKeySettingsKey] ?? string.Empty;
        }
    }
}
