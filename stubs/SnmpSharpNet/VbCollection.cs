// Stands in for SnmpSharpNet.VbCollection (SnmpSharpNet, not served): the ordered variable bindings of a PDU.
using System.Collections;
using System.Collections.Generic;

namespace SnmpSharpNet
{
    public class VbCollection : IEnumerable<Vb>
    {
        private readonly List<Vb> _items = new List<Vb>();

        public int Count => _items.Count;

        public void Add(Vb vb)
        {
            _items.Add(vb);
        }

        public void Add(Oid oid)
        {
            _items.Add(new Vb(oid));
        }

        /// <summary>Adds a dotted OID with a Null value, as a request wants.</summary>
        public void Add(string oid)
        {
            _items.Add(new Vb(new Oid(oid)));
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<Vb> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
