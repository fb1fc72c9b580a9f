// Stands in for SnmpSharpNet.EndOfMibView (SnmpSharpNet, not served): the walk ran past the agent's last object (v2c).
namespace SnmpSharpNet
{
    public class EndOfMibView : AsnType
    {
        internal override byte Tag => Ber.EndOfMibViewTag;

        public override string ToString()
        {
            return "SNMP End-of-MIB-View";
        }

        internal override byte[] Content()
        {
            return new byte[0];
        }
    }
}
