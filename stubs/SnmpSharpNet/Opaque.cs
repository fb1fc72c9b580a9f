// Stands in for SnmpSharpNet.Opaque (SnmpSharpNet, not served): wrapped BER data, shown like an octet string.
namespace SnmpSharpNet
{
    public class Opaque : OctetString
    {
        public Opaque(byte[] data)
            : base(data)
        {
        }

        internal override byte Tag => Ber.OpaqueTag;
    }
}
