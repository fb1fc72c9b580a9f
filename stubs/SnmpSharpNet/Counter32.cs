// Stands in for SnmpSharpNet.Counter32 (SnmpSharpNet, not served): a 32-bit counter.
namespace SnmpSharpNet
{
    public class Counter32 : UInteger32
    {
        public Counter32(uint value)
            : base(value)
        {
        }

        internal override byte Tag => Ber.Counter32Tag;
    }
}
