// Stands in for SnmpSharpNet.Counter64 (SnmpSharpNet, not served): a 64-bit counter.
using System.Globalization;

namespace SnmpSharpNet
{
    public class Counter64 : AsnType
    {
        public Counter64(ulong value)
        {
            Value = value;
        }

        public ulong Value { get; }

        internal override byte Tag => Ber.Counter64Tag;

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        internal override byte[] Content()
        {
            return Ber.Unsigned(Value);
        }
    }
}
