/*
 * Maps a component to a Debug or Release environment read from application settings, caching the
 * result per component in a static field. AssetGateway and CmdbGateway each have their own key and
 * cache. Any other component returns Unknown without reading settings. After the first lookup,
 * later changes to the setting are not seen within the process.
 */
using PrineMex.Domain.Enums;
using System.Configuration;

namespace PrineMex.BL.Helper
{
    public static class EnvironmentHelper
    {
        /// <summary>
        /// Null until the first lookup for that component, then fixed for the process lifetime.
        /// </summary>
        private static ConfigurationEnvironment? _cachedCmdbGatewayEnvironment;
        private static ConfigurationEnvironment? _cachedAssetGatewayEnvironment;
        private const string AppSettingsAssetGatewayEnvironmentKey = "AssetGatewayEnvironmentConfiguration";
        private const string AppSettingsCmdbGatewayEnvironmentKey = "CmdbGatewayEnvironmentConfiguration";

        public static ConfigurationEnvironment GetCurrentEnvironmentForComponent(
            RalvorixComponent component)
        {
            switch (component)
            {
                case RalvorixComponent.AssetGateway:
                    // GetEnvironment receives the cache by value and cannot update the field
                    // itself. This assignment is what fills the cache.
                    _cachedAssetGatewayEnvironment = GetEnvironment(AppSettingsAssetGatewayEnvironmentKey,
                        _cachedAssetGatewayEnvironment);

                    return _cachedAssetGatewayEnvironment.Value;
                case RalvorixComponent.CmdbGateway:
                    _cachedCmdbGatewayEnvironment = GetEnvironment(AppSettingsCmdbGatewayEnvironmentKey,
                        _cachedCmdbGatewayEnvironment);

                    return _cachedCmdbGatewayEnvironment.Value;
                default:
                    // Unknown is never cached, and no setting is read for it.
                    return ConfigurationEnvironment.Unknown;
            }
        }

        private static ConfigurationEnvironment GetEnvironment(
            string key, ConfigurationEnvironment? cachedEnvironment)
        {
            if (cachedEnvironment != null)
                return cachedEnvironment.Value;

            // A missing key counts as "debug". The value is lowercased and trimmed, so " Debug "
            // gives Debug, while "", "staging" or any other text gives Release.
            string appSettingsEnvironmentValue =
                ConfigurationManager.AppSettings[key]?.ToLowerInvariant().Trim() ?? "debug";

            cachedEnvironment = appSettingsEnvironmentValue.Equals(
                "debug",
                System.StringComparison.InvariantCultureIgnoreCase)
                ? ConfigurationEnvironment.Debug
                : ConfigurationEnvironment.Release;

            return cachedEnvironment.Value;
        }
    }
}
