// Stands in for SnmpSharpNet.Vb (SnmpSharpNet, not served): one variable binding, an OID and its value.
namespace SnmpSharpNet
{
    public class Vb
    {
        public Vb(Oid oid)
            : this(oid, new Null())
        {
        }

        public Vb(Oid oid, AsnType value)
        {
            Oid = oid;
            Value = value;
        }

        public Oid Oid { get; }

        public AsnType Value { get; }
    }
}
