// Stands in for SnmpSharpNet.SimpleSnmp (SnmpSharpNet, not served): community-based SNMP v1/v2c requests to one agent
// over UDP port 161. Failures give null, as with the library's default of suppressed exceptions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SnmpSharpNet
{
    public class SimpleSnmp
    {
        private static int _nextRequestId = new Random().Next(1, int.MaxValue / 2);

        private readonly IPAddress _peer;
        private readonly string _community;
        private readonly int _port = 161;
        private readonly int _retry = 2;

        /// <summary>Resolves peerName now; a name that does not resolve leaves the object not Valid.</summary>
        public SimpleSnmp(string peerName, string community)
        {
            _community = community ?? string.Empty;
            if (!IPAddress.TryParse(peerName ?? string.Empty, out _peer))
            {
                try
                {
                    _peer = Dns.GetHostAddresses(peerName).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? IPAddress.None;
                }
                catch (Exception)
                {
                    _peer = IPAddress.None;
                }
            }
        }

        /// <summary>Milliseconds to wait for each reply; the request is sent up to three times.</summary>
        public int Timeout { get; set; } = 2000;

        /// <summary>Whether a request can be made: the agent has an address and the community is 1 to 50 characters.</summary>
        public bool Valid => !_peer.Equals(IPAddress.None) && !_peer.Equals(IPAddress.Any) && _community.Length >= 1 && _community.Length <= 50;

        /// <summary>
        /// Sends the PDU as it is (its type decides Get, GetNext or GetBulk) and returns the reply's bindings, or null when
        /// there is no reply, the reply carries an error status, or the version is not 1 or 2c. On v2c a noSuchObject or
        /// noSuchInstance value comes back as Null.
        /// </summary>
        public Dictionary<Oid, AsnType> Get(SnmpVersion version, Pdu pdu)
        {
            if (!Valid || (version != SnmpVersion.Ver1 && version != SnmpVersion.Ver2))
                return null;
            if (version == SnmpVersion.Ver1 && pdu.Type == PduType.GetBulk)
                return null;
            try
            {
                var reply = Request(version, pdu);
                if (reply == null || reply.ErrorStatus != 0)
                    return null;
                var result = new Dictionary<Oid, AsnType>();
                foreach (var vb in reply.VbList)
                {
                    var value = version == SnmpVersion.Ver2 && (vb.Value is NoSuchInstance || vb.Value is NoSuchObject) ? new Null() : vb.Value;
                    result[vb.Oid] = value;
                }
                return result;
            }
            catch (Exception ex) when (ex is SocketException || ex is FormatException || ex is IOException || ex is ObjectDisposedException)
            {
                return null;
            }
        }

        private Pdu Request(SnmpVersion version, Pdu pdu)
        {
            var request = (Pdu)pdu.Clone();
            request.Type = pdu.Type;
            request.RequestId = Interlocked.Increment(ref _nextRequestId);
            byte[] packet;
            using (var body = new MemoryStream())
            {
                Ber.Write(body, Ber.Integer, Ber.Signed((int)version));
                Ber.Write(body, Ber.OctetStringTag, Encoding.UTF8.GetBytes(_community));
                request.Encode(body);
                using (var message = new MemoryStream())
                {
                    Ber.Write(message, Ber.Sequence, body.ToArray());
                    packet = message.ToArray();
                }
            }

            using (var udp = new UdpClient(_peer.AddressFamily))
            {
                var endPoint = new IPEndPoint(_peer, _port);
                for (var attempt = 0; attempt <= _retry; attempt++)
                {
                    udp.Send(packet, packet.Length, endPoint);
                    var deadline = DateTime.UtcNow.AddMilliseconds(Timeout);
                    while (true)
                    {
                        var left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                        if (left <= 0)
                            break;
                        udp.Client.ReceiveTimeout = left;
                        byte[] data;
                        try
                        {
                            var from = new IPEndPoint(IPAddress.Any, 0);
                            data = udp.Receive(ref from);
                        }
                        catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.ConnectionReset)
                        {
                            break;
                        }
                        var reply = Parse(data, version);
                        if (reply != null && reply.RequestId == request.RequestId)
                            return reply;
                    }
                }
            }
            return null;
        }

        /// <summary>Message ::= SEQUENCE { version, community, PDU }; anything else is ignored.</summary>
        private Pdu Parse(byte[] data, SnmpVersion version)
        {
            try
            {
                var offset = 0;
                if (Ber.Read(data, ref offset, out var message) != Ber.Sequence)
                    return null;
                var inner = 0;
                if (Ber.Read(message, ref inner, out var ver) != Ber.Integer || Ber.ReadSigned(ver) != (int)version)
                    return null;
                if (Ber.Read(message, ref inner, out _) != Ber.OctetStringTag)
                    return null;
                var tag = Ber.Read(message, ref inner, out var pdu);
                return tag == (byte)PduType.Response ? Pdu.Decode(tag, pdu) : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
