// Stands in for SnmpSharpNet.IpAddress (SnmpSharpNet, not served): an IPv4 address value.
namespace SnmpSharpNet
{
    public class IpAddress : AsnType
    {
        private readonly byte[] _address;

        public IpAddress(byte[] address)
        {
            _address = (byte[])address.Clone();
        }

        internal override byte Tag => Ber.IpAddressTag;

        public override string ToString()
        {
            return _address.Length == 4 ? new System.Net.IPAddress(_address).ToString() : string.Join(".", _address);
        }

        internal override byte[] Content()
        {
            return _address;
        }
    }
}
