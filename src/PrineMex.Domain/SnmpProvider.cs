namespace PrineMex.Domain
{
    /// <summary>
    /// Reads SNMP values from one device; the community and SNMPv3 variants derive from it.
    /// </summary>
    public abstract class SnmpProvider
    {
    }
}
