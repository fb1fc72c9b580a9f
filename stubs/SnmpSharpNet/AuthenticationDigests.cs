// Stands in for SnmpSharpNet.AuthenticationDigests (SnmpSharpNet, not served): the SNMPv3 authentication protocol.
namespace SnmpSharpNet
{
    public enum AuthenticationDigests
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2,
    }
}
