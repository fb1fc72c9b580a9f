using SnmpSharpNet;

namespace PrineMex.Domain
{
    /// <summary>
    /// The request PDU the scanners build; a Get unless another type is given.
    /// </summary>
    public class FixedPdu : Pdu
    {
        public FixedPdu()
        {
        }

        public FixedPdu(PduType type)
            : base(type)
        {
        }
    }
}
