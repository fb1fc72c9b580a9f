// Stands in for SnmpSharpNet.SnmpV3Packet (SnmpSharpNet, not served): a decoded SNMPv3 reply.
namespace SnmpSharpNet
{
    public class SnmpV3Packet
    {
        internal SnmpV3Packet(Pdu scopedPdu)
        {
            ScopedPdu = scopedPdu;
        }

        /// <summary>The reply's PDU: a Response, or a Report when the agent refused the request.</summary>
        public Pdu ScopedPdu { get; }
    }
}
