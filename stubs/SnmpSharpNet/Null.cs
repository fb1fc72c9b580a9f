// Stands in for SnmpSharpNet.Null (SnmpSharpNet, not served): no value; also what a v2c Get gives for a missing object.
namespace SnmpSharpNet
{
    public class Null : AsnType
    {
        internal override byte Tag => Ber.NullTag;

        public override string ToString()
        {
            return "Null";
        }

        internal override byte[] Content()
        {
            return new byte[0];
        }
    }
}
