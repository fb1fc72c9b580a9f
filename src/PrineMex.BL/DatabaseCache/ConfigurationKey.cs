namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Keys of the remote configuration rows (RemoteConfiguration.ConfigurationKey).
    /// </summary>
    internal static class ConfigurationKey
    {
        /// <summary>The web console's remote settings that other settings of the same name override.</summary>
        public const string LecOptionalRemoteSettings = "LecOptionalRemoteSettings";

        /// <summary>The web console's remote settings that win over the optional ones.</summary>
        public const string LecPriorityRemoteSettings = "LecPriorityRemoteSettings";
    }
}
