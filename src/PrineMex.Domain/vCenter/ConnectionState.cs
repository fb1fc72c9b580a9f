namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// How vCenter reaches a host (the names of the vSphere API's host connection states, as Esxi.ConnectionState
    /// holds them).
    /// </summary>
    public enum ConnectionState
    {
        Connected,
        Disconnected,
        NotResponding
    }
}
