namespace LS.Enums
{
    /// <summary>
    /// Whether an LsAgent asset may send scans (EchoAssets.Status, numbered as the scanning service
    /// numbers it; the assets page sets 1 to enable and 2 to disable).
    /// </summary>
    public enum LsAgentAssetState
    {
        Enabled = 1,
        Disabled = 2
    }
}
