namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// Outcome of pinging an address; a reply from a name whose TTL is above the configured
    /// maximum is told apart.
    /// </summary>
    public enum PingingResultType
    {
        Unreachable = 0,
        Reachable = 1,
        ReachableFQDNTTLTooBig = 2
    }
}
