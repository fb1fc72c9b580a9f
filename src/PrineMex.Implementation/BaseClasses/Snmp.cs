/*
 * Holds the SNMP system values read from a device as plain settable properties for ISnmp.
 */
namespace PrineMex.BaseClasses
{
    public class Snmp : Ralvorix.Scanning.ISnmp
    {

        public string Sysoid { get; set; }
        public string Contact { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
    }
}
