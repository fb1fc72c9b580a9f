/*
 * Plain holder pairing an IP address with a MAC address and a type string.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    public class ArpEntity
    {
        public string Ip { get; set; }

        public string MacAddress { get; set; }

        public string Type { get; set; }
    }
}
