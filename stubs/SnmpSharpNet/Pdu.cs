// Stands in for SnmpSharpNet.Pdu (SnmpSharpNet, not served): a request or response PDU with its variable bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SnmpSharpNet
{
    public class Pdu : ICloneable, IEnumerable<Vb>
    {
        /// <summary>A Get request.</summary>
        public Pdu()
            : this(PduType.Get)
        {
        }

        public Pdu(PduType type)
        {
            Type = type;
        }

        public PduType Type { get; set; }

        public VbCollection VbList { get; } = new VbCollection();

        internal int RequestId { get; set; }

        public int ErrorStatus { get; internal set; }

        internal int ErrorIndex { get; set; }

        /// <summary>A copy with its own variable binding list.</summary>
        public object Clone()
        {
            var copy = new Pdu(Type) { RequestId = RequestId, ErrorStatus = ErrorStatus, ErrorIndex = ErrorIndex };
            foreach (var vb in VbList)
                copy.VbList.Add(vb);
            return copy;
        }

        public IEnumerator<Vb> GetEnumerator()
        {
            return VbList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// PDU ::= [tag] { request-id, error-status, error-index, varbinds }; a GetBulk carries non-repeaters 0 and
        /// max-repetitions 100 in the two error fields.
        /// </summary>
        internal void Encode(Stream output)
        {
            using (var body = new MemoryStream())
            {
                Ber.Write(body, Ber.Integer, Ber.Signed(RequestId));
                Ber.Write(body, Ber.Integer, Ber.Signed(Type == PduType.GetBulk ? 0 : ErrorStatus));
                Ber.Write(body, Ber.Integer, Ber.Signed(Type == PduType.GetBulk ? 100 : ErrorIndex));
                using (var list = new MemoryStream())
                {
                    foreach (var vb in VbList)
                    {
                        using (var binding = new MemoryStream())
                        {
                            vb.Oid.Encode(binding);
                            (vb.Value ?? new Null()).Encode(binding);
                            Ber.Write(list, Ber.Sequence, binding.ToArray());
                        }
                    }
                    Ber.Write(body, Ber.Sequence, list.ToArray());
                }
                Ber.Write(output, (byte)Type, body.ToArray());
            }
        }

        internal static Pdu Decode(byte tag, byte[] content)
        {
            var pdu = new Pdu((PduType)tag);
            var offset = 0;
            Expect(Ber.Read(content, ref offset, out var requestId), Ber.Integer);
            Expect(Ber.Read(content, ref offset, out var errorStatus), Ber.Integer);
            Expect(Ber.Read(content, ref offset, out var errorIndex), Ber.Integer);
            Expect(Ber.Read(content, ref offset, out var list), Ber.Sequence);
            pdu.RequestId = (int)Ber.ReadSigned(requestId);
            pdu.ErrorStatus = (int)Ber.ReadSigned(errorStatus);
            pdu.ErrorIndex = (int)Ber.ReadSigned(errorIndex);
            var listOffset = 0;
            while (listOffset < list.Length)
            {
                Expect(Ber.Read(list, ref listOffset, out var binding), Ber.Sequence);
                var bindingOffset = 0;
                Expect(Ber.Read(binding, ref bindingOffset, out var oid), Ber.ObjectId);
                var valueTag = Ber.Read(binding, ref bindingOffset, out var value);
                pdu.VbList.Add(new Vb(Oid.FromBer(oid), Ber.Value(valueTag, value)));
            }
            return pdu;
        }

        private static void Expect(byte tag, byte expected)
        {
            if (tag != expected)
                throw new FormatException("Unexpected BER type 0x" + tag.ToString("X2") + ".");
        }
    }
}
