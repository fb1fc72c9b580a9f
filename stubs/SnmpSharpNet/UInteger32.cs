// Stands in for SnmpSharpNet.UInteger32 (SnmpSharpNet, not served): base of the unsigned 32-bit SNMP types.
using System.Globalization;

namespace SnmpSharpNet
{
    public abstract class UInteger32 : AsnType
    {
        protected UInteger32(uint value)
        {
            Value = value;
        }

        public uint Value { get; }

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
