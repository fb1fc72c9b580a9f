// Stands in for SnmpSharpNet.NoSuchInstance (SnmpSharpNet, not served): the agent has no such instance (v2c).
namespace SnmpSharpNet
{
    public class NoSuchInstance : AsnType
    {
        internal override byte Tag => Ber.NoSuchInstanceTag;

        public override string ToString()
        {
            return "SNMP No-Such-Instance";
        }

        internal override byte[] Content()
        {
            return new byte[0];
        }
    }
}
