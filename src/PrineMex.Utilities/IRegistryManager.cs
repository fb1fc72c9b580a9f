namespace PrineMex.Utilities
{
    /// <summary>
    /// Reads and writes the installer's and the service's values in the Windows registry.
    /// </summary>
    public interface IRegistryManager
    {
        string GetSmartInstallerInfoFromRegistry(string keyName);

        string GetRegistryHash();

        void SetRegistryHash(string hash);

        string GetAssetStateFromRegistry();

        void WriteAssetStateToRegistry(string assetState);

        string GetCompactDatabasePathFromRegistry();

        void DeleteCompactDatabasePathFromRegistry();

        void WriteErrorCodeToRegistry(int errorCode);

        bool GetTlsResult(string path);
    }
}
