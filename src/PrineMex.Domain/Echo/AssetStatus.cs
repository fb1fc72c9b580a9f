namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Whether the relay lets an agent asset send scans, by the relay service's numbering
    /// (EchoAsset.Status holds the same numbers).
    /// </summary>
    public enum AssetStatus
    {
        Disabled = 0,
        Enabled = 1
    }
}
