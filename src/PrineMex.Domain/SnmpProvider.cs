using System.Collections.Generic;
using System.Linq;
using SnmpSharpNet;

namespace PrineMex.Domain
{
    /// <summary>
    /// Reads SNMP values from one device; the community and SNMPv3 variants derive from it.
    /// </summary>
    public abstract class SnmpProvider
    {
        public abstract SnmpVersion Version { get; }

        /// <summary>
        /// Whether requests can be made to the device at all.
        /// </summary>
        public abstract bool Valid { get; }

        /// <summary>
        /// Milliseconds to wait for a reply.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Sends the PDU and returns the values by OID, or null when the device gave no usable answer.
        /// </summary>
        public abstract Dictionary<SnmpSharpNet.Oid, AsnType> Get(Pdu snmpGetPdu, string context = "");

        /// <summary>
        /// Reads one OID; null when there is no answer for it.
        /// </summary>
        public AsnType Get(string oid, string context)
        {
            var key = new SnmpSharpNet.Oid(oid);
            var pdu = new Pdu();
            pdu.VbList.Add(key);
            var result = Get(pdu, context);
            return result != null && result.TryGetValue(key, out var value) ? value : null;
        }

        public Dictionary<SnmpSharpNet.Oid, AsnType> Walk(string baseOid, string context, int maxResults)
        {
            return Walk(new SnmpSharpNet.Oid(baseOid), context, maxResults);
        }

        /// <summary>
        /// Follows GetNext from baseOid while the answers stay below it, up to maxResults values, in the order read.
        /// Stops at the end of the device's MIB or when a request gets no answer.
        /// </summary>
        public Dictionary<SnmpSharpNet.Oid, AsnType> Walk(SnmpSharpNet.Oid baseOid, string context, int maxResults)
        {
            var results = new Dictionary<SnmpSharpNet.Oid, AsnType>();
            var root = baseOid.ToArray();
            var current = baseOid;
            while (results.Count < maxResults)
            {
                var pdu = new Pdu(PduType.GetNext);
                pdu.VbList.Add(current);
                var answer = Get(pdu, context ?? string.Empty);
                if (answer == null || answer.Count == 0)
                    break;
                var next = answer.First();
                var arcs = next.Key.ToArray();
                if (next.Value is EndOfMibView || arcs.Length <= root.Length || !arcs.Take(root.Length).SequenceEqual(root) || results.ContainsKey(next.Key))
                    break;
                results.Add(next.Key, next.Value);
                current = next.Key;
            }
            return results;
        }
    }
}
