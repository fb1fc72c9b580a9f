namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// The Ethernet details of a Mac network service.
    /// </summary>
    public class MacEthernet
    {
        public string MacAddress { get; set; }
    }
}
