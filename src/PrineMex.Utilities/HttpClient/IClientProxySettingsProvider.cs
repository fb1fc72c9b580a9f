namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// Gives the proxy the scan server is set to use, or null when it uses none.
    /// </summary>
    public interface IClientProxySettingsProvider
    {
        ClientProxySettings GetClientProxySettings();
    }
}
