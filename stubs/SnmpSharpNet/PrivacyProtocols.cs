// Stands in for SnmpSharpNet.PrivacyProtocols (SnmpSharpNet, not served): the SNMPv3 privacy (encryption) protocol.
namespace SnmpSharpNet
{
    public enum PrivacyProtocols
    {
        None = 0,
        DES = 1,
        AES128 = 2,
        AES192 = 3,
        AES256 = 4,
        TripleDES = 5,
    }
}
