// Stands in for SnmpSharpNet.NoSuchObject (SnmpSharpNet, not served): the agent has no such object (v2c).
namespace SnmpSharpNet
{
    public class NoSuchObject : AsnType
    {
        internal override byte Tag => Ber.NoSuchObjectTag;

        public override string ToString()
        {
            return "SNMP No-Such-Object";
        }

        internal override byte[] Content()
        {
            return new byte[0];
        }
    }
}
