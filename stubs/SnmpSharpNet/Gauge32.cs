// Stands in for SnmpSharpNet.Gauge32 (SnmpSharpNet, not served): a 32-bit gauge.
namespace SnmpSharpNet
{
    public class Gauge32 : UInteger32
    {
        public Gauge32(uint value)
            : base(value)
        {
        }

        internal override byte Tag => Ber.Gauge32Tag;
    }
}
