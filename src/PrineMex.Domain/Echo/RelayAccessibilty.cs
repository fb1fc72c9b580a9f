namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Whether the relay may be used by this installation; the values follow the relay service's
    /// own enum (Denied, Allowed, OverrideRequired).
    /// </summary>
    public enum RelayAccessibilty
    {
        Blocked = 0,
        Accessible = 1,
        OverrideAvailable = 2
    }
}
