// Stands in for SnmpSharpNet.OctetString (SnmpSharpNet, not served): a byte string; shown as text, or as hex bytes when not printable.
using System.Linq;
using System.Text;

namespace SnmpSharpNet
{
    public class OctetString : AsnType
    {
        private readonly byte[] _data;

        public OctetString(string value)
        {
            _data = Encoding.UTF8.GetBytes(value ?? string.Empty);
        }

        public OctetString(byte[] data)
        {
            _data = (byte[])(data ?? new byte[0]).Clone();
        }

        internal override byte Tag => Ber.OctetStringTag;

        public byte[] ToArray()
        {
            return (byte[])_data.Clone();
        }

        /// <summary>
        /// UTF-8 text, unless a byte is a control character (other than CR, LF or a final NUL) or above 127:
        /// then upper-case hex bytes separated by spaces, e.g. "00 1A 2B".
        /// </summary>
        public override string ToString()
        {
            var hex = _data.Where((b, i) => (b < 32 && b != 10 && b != 13 && !(b == 0 && i == _data.Length - 1)) || b > 127).Any();
            return hex ? string.Join(" ", _data.Select(b => b.ToString("X2"))) : Encoding.UTF8.GetString(_data);
        }

        internal override byte[] Content()
        {
            return _data;
        }
    }
}
