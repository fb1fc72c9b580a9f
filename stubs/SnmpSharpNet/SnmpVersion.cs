// Stands in for SnmpSharpNet.SnmpVersion (SnmpSharpNet, not served): the protocol version, as sent on the wire.
namespace SnmpSharpNet
{
    public enum SnmpVersion
    {
        Ver1 = 0,
        Ver2 = 1,
        Ver3 = 3,
    }
}
