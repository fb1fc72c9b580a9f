// Stands in for SnmpSharpNet.Oid (SnmpSharpNet, not served): an object identifier; equal when the arcs are equal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SnmpSharpNet
{
    public class Oid : AsnType, IEnumerable<uint>
    {
        private readonly uint[] _arcs;

        /// <summary>Dotted text such as "1.3.6.1.2.1.1.5.0"; a leading dot is allowed.</summary>
        public Oid(string value)
        {
            _arcs = string.IsNullOrWhiteSpace(value)
                ? new uint[0]
                : value.Trim().TrimStart('.').Split('.').Select(a => uint.Parse(a, CultureInfo.InvariantCulture)).ToArray();
        }

        public Oid(uint[] arcs)
        {
            _arcs = (uint[])arcs.Clone();
        }

        public int Length => _arcs.Length;

        internal override byte Tag => Ber.ObjectId;

        public uint[] ToArray()
        {
            return (uint[])_arcs.Clone();
        }

        public override string ToString()
        {
            return string.Join(".", _arcs.Select(a => a.ToString(CultureInfo.InvariantCulture)));
        }

        public override bool Equals(object obj)
        {
            return obj is Oid other && _arcs.SequenceEqual(other._arcs);
        }

        public override int GetHashCode()
        {
            var hash = 17;
            foreach (var arc in _arcs)
                hash = hash * 31 + (int)arc;
            return hash;
        }

        internal override byte[] Content()
        {
            var bytes = new List<byte>();
            if (_arcs.Length == 0)
                return bytes.ToArray();
            bytes.AddRange(Base128(_arcs.Length > 1 ? _arcs[0] * 40 + _arcs[1] : _arcs[0] * 40));
            for (var i = 2; i < _arcs.Length; i++)
                bytes.AddRange(Base128(_arcs[i]));
            return bytes.ToArray();
        }

        internal static Oid FromBer(byte[] content)
        {
            var arcs = new List<uint>();
            uint value = 0;
            foreach (var b in content)
            {
                value = (value << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) != 0)
                    continue;
                if (arcs.Count == 0)
                {
                    var first = Math.Min(value / 40, 2);
                    arcs.Add(first);
                    arcs.Add(value - first * 40);
                }
                else
                {
                    arcs.Add(value);
                }
                value = 0;
            }
            return new Oid(arcs.ToArray());
        }

        private static IEnumerable<byte> Base128(uint value)
        {
            var bytes = new List<byte> { (byte)(value & 0x7F) };
            for (value >>= 7; value > 0; value >>= 7)
                bytes.Insert(0, (byte)(0x80 | (value & 0x7F)));
            return bytes;
        }

        public IEnumerator<uint> GetEnumerator()
        {
            return ((IEnumerable<uint>)_arcs).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
