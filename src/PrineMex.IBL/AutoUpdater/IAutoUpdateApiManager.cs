/*
 * Calls the update service. IsUpdateAvailable sends the component, its version, schema version,
 * installation mode, update type and a license token. DownloadUpdate fetches raw bytes from a URL,
 * IsAlive pings the service, and PhoneHome reports an auto-update record and returns a response.
 * The three URL properties expose the check, liveness and phone-home addresses.
 */
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PhoneHome;

namespace PrineMex.IBL.AutoUpdater {
    public interface IAutoUpdateApiManager {
        IsUpdateAvailableResponse IsUpdateAvailable(RalvorixComponent component, string componentVersion, int schemaVersion, InstallationMode installationMode, AutoUpdateType fetcherServerAutoUpdateType, LicenseToken licenseToken);
        /// <summary>
        /// Returns the whole download as one byte array held in memory.
        /// </summary>
        byte[] DownloadUpdate(string url);
        bool IsAlive();
        string CheckForUpdateUrl { get; }
        string IsAliveUrl { get; }
        string PhoneHomeUrl { get; }
        PhoneHomeResponse PhoneHome(AutoUpdatePhoneHome history);
    }
}
