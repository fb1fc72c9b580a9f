// Stands in for SnmpSharpNet.AsnType (SnmpSharpNet, not served): base of every SNMP value.
using System.IO;

namespace SnmpSharpNet
{
    public abstract class AsnType
    {
        internal abstract byte Tag { get; }

        internal abstract byte[] Content();

        internal void Encode(Stream output)
        {
            Ber.Write(output, Tag, Content());
        }
    }
}
