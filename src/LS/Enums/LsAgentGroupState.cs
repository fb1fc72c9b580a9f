namespace LS.Enums
{
    /// <summary>
    /// Whether the LsAgents of a group may send scans (EchoGroups.Status).
    /// </summary>
    public enum LsAgentGroupState
    {
        disabled = 0,
        enabled = 1
    }
}
