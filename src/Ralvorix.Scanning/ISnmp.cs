namespace Ralvorix.Scanning
{
    /// <summary>
    /// The SNMP system values read from a device.
    /// </summary>
    public interface ISnmp
    {
        string Contact { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        string Location { get; set; }
    }
}
