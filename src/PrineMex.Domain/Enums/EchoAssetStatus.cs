namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Whether an agent-scanned asset may send scans.
    /// </summary>
    public enum EchoAssetStatus
    {
        New = 0,
        AUTHORIZED = 1,
        Disabled = 2
    }
}
