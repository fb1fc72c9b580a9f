namespace Ralvorix.Scanning
{
    /// <summary>
    /// The UPnP device description of a device; the recognition data is the serialized object.
    /// </summary>
    public interface IUpnp
    {
    }
}
