namespace PrineMex.Utilities.IpScanning
{
    /// <summary>
    /// A device that answered the SSDP discovery, keyed by its address in the scan configuration.
    /// </summary>
    public class SsdpDevice
    {
    }
}
