// Stands in for SnmpSharpNet.Integer32 (SnmpSharpNet, not served): a signed 32-bit value.
using System.Globalization;

namespace SnmpSharpNet
{
    public class Integer32 : AsnType
    {
        public Integer32(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public static implicit operator int(Integer32 value)
        {
            return value.Value;
        }

        internal override byte Tag => Ber.Integer;

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        internal override byte[] Content()
        {
            return Ber.Signed(Value);
        }
    }
}
