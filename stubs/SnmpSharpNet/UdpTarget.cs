// Stands in for SnmpSharpNet.UdpTarget (SnmpSharpNet, not served): SNMPv3 requests to one agent over UDP with the
// user-based security model (see Usm). Network and decoding failures give null.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SnmpSharpNet
{
    public class UdpTarget : IDisposable
    {
        private static readonly Oid NotInTimeWindows = new Oid("1.3.6.1.6.3.15.1.1.2.0");
        private static int _nextId = new Random().Next(1, int.MaxValue / 2);

        private readonly IPEndPoint _peer;
        private readonly int _timeout;
        private readonly int _retry;

        public UdpTarget(IPAddress peer, int port, int timeout, int retry)
        {
            _peer = new IPEndPoint(peer, port);
            _timeout = timeout;
            _retry = retry;
        }

        /// <summary>
        /// Asks the agent for its engine ID, boots and time with an unauthenticated empty request (RFC 3414 4) and stores
        /// them in the parameters; false when the agent does not answer with them.
        /// </summary>
        public bool Discovery(SecureAgentParameters param)
        {
            var discovery = new SecureAgentParameters();
            discovery.noAuthNoPriv(string.Empty);
            var reply = Send(new Pdu(PduType.Get), discovery);
            if (reply == null || discovery.EngineId.Length == 0)
                return false;
            param.EngineId = discovery.EngineId;
            param.EngineBoots = discovery.EngineBoots;
            param.EngineTime = discovery.EngineTime;
            return true;
        }

        /// <summary>
        /// Sends the PDU with the user's security level and returns the reply, or null when none came. When the agent
        /// reports that the request fell outside its time window, the request is sent once more with its time.
        /// </summary>
        public SnmpV3Packet Request(Pdu pdu, SecureAgentParameters param)
        {
            var reply = Send(pdu, param);
            if (reply != null && reply.ScopedPdu.Type == PduType.Report && reply.ScopedPdu.VbList.Any(vb => vb.Oid.Equals(NotInTimeWindows)))
                reply = Send(pdu, param);
            return reply;
        }

        public void Dispose()
        {
        }

        private SnmpV3Packet Send(Pdu pdu, SecureAgentParameters param)
        {
            try
            {
                var request = (Pdu)pdu.Clone();
                request.RequestId = Interlocked.Increment(ref _nextId);
                var messageId = Interlocked.Increment(ref _nextId);
                var packet = Encode(request, messageId, param);
                using (var udp = new UdpClient(_peer.AddressFamily))
                {
                    for (var attempt = 0; attempt <= _retry; attempt++)
                    {
                        udp.Send(packet, packet.Length, _peer);
                        var deadline = DateTime.UtcNow.AddMilliseconds(_timeout);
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
                            var reply = Decode(data, messageId, param);
                            if (reply != null)
                                return new SnmpV3Packet(reply);
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is FormatException || ex is IOException || ex is ArgumentException || ex is System.Security.Cryptography.CryptographicException)
            {
            }
            return null;
        }

        /// <summary>
        /// SNMPv3Message ::= SEQUENCE { version 3, HeaderData { msgID, msgMaxSize, msgFlags, msgSecurityModel 3 },
        /// msgSecurityParameters (the USM parameters, BER in an OCTET STRING), ScopedPDU or its encryption }.
        /// </summary>
        private static byte[] Encode(Pdu pdu, int messageId, SecureAgentParameters param)
        {
            byte[] scoped;
            using (var body = new MemoryStream())
            {
                Ber.Write(body, Ber.OctetStringTag, param.EngineId);
                param.ContextName.Encode(body);
                pdu.Encode(body);
                scoped = Sequence(body.ToArray());
            }

            var salt = new byte[0];
            var boots = param.EngineBoots;
            var time = param.EngineTime;
            byte[] data = scoped;
            if (param.Privacy != PrivacyProtocols.None)
            {
                using (var encrypted = new MemoryStream())
                {
                    Ber.Write(encrypted, Ber.OctetStringTag, Usm.Encrypt(param.Privacy, param.PrivacyKey, boots, time, scoped, out salt));
                    data = encrypted.ToArray();
                }
            }

            var authenticated = param.Authentication != AuthenticationDigests.None;
            byte[] security;
            int authOffset;
            using (var body = new MemoryStream())
            {
                Ber.Write(body, Ber.OctetStringTag, param.EngineId);
                Ber.Write(body, Ber.Integer, Ber.Signed(boots));
                Ber.Write(body, Ber.Integer, Ber.Signed(time));
                Ber.Write(body, Ber.OctetStringTag, System.Text.Encoding.UTF8.GetBytes(param.SecurityName));
                authOffset = (int)body.Length + 2;
                Ber.Write(body, Ber.OctetStringTag, new byte[authenticated ? 12 : 0]);
                Ber.Write(body, Ber.OctetStringTag, salt);
                var content = body.ToArray();
                security = Sequence(content);
                authOffset += security.Length - content.Length;
            }

            using (var body = new MemoryStream())
            {
                Ber.Write(body, Ber.Integer, Ber.Signed(3));
                using (var header = new MemoryStream())
                {
                    Ber.Write(header, Ber.Integer, Ber.Signed(messageId));
                    Ber.Write(header, Ber.Integer, Ber.Signed(65507));
                    Ber.Write(header, Ber.OctetStringTag, new[] { param.Flags });
                    Ber.Write(header, Ber.Integer, Ber.Signed(3));
                    Ber.Write(body, Ber.Sequence, header.ToArray());
                }
                var securityStart = (int)body.Length;
                Ber.Write(body, Ber.OctetStringTag, security);
                authOffset += securityStart + ((int)body.Length - securityStart - security.Length);
                body.Write(data, 0, data.Length);
                var content = body.ToArray();
                var message = Sequence(content);
                authOffset += message.Length - content.Length;
                if (authenticated)
                    Buffer.BlockCopy(Usm.Authenticate(param.Authentication, param.AuthenticationKey, message), 0, message, authOffset, 12);
                return message;
            }
        }

        /// <summary>Reads a reply to messageId; checks its authentication, decrypts it and learns the engine's values.</summary>
        private static Pdu Decode(byte[] data, int messageId, SecureAgentParameters param)
        {
            var offset = 0;
            if (Ber.Read(data, ref offset, out var message) != Ber.Sequence)
                return null;
            var messageStart = offset - message.Length;
            var inner = 0;
            if (Ber.Read(message, ref inner, out var version) != Ber.Integer || Ber.ReadSigned(version) != 3)
                return null;
            Ber.Read(message, ref inner, out var header);
            var headerOffset = 0;
            Ber.Read(header, ref headerOffset, out var id);
            Ber.Read(header, ref headerOffset, out _);
            Ber.Read(header, ref headerOffset, out var flags);
            if (Ber.ReadSigned(id) != messageId || flags.Length != 1)
                return null;
            Ber.Read(message, ref inner, out var securityOctets);
            var securityStart = messageStart + inner - securityOctets.Length;
            var securityOffset = 0;
            Ber.Read(securityOctets, ref securityOffset, out var security);
            var securityContentStart = securityStart + securityOffset - security.Length;
            var field = 0;
            Ber.Read(security, ref field, out var engineId);
            Ber.Read(security, ref field, out var boots);
            Ber.Read(security, ref field, out var time);
            Ber.Read(security, ref field, out _);
            Ber.Read(security, ref field, out var authentication);
            var authStart = securityContentStart + field - authentication.Length;
            Ber.Read(security, ref field, out var salt);

            var authenticated = (flags[0] & 1) != 0;
            if (authenticated)
            {
                if (param.Authentication == AuthenticationDigests.None || authentication.Length != 12)
                    return null;
                var copy = (byte[])data.Clone();
                Array.Clear(copy, authStart, 12);
                if (!Usm.Authenticate(param.Authentication, param.AuthenticationKey, copy.Take(offset).ToArray()).SequenceEqual(authentication))
                    return null;
            }

            var scopedTag = Ber.Read(message, ref inner, out var scoped);
            if ((flags[0] & 2) != 0)
            {
                if (scopedTag != Ber.OctetStringTag || param.Privacy == PrivacyProtocols.None)
                    return null;
                var plain = Usm.Decrypt(param.Privacy, param.PrivacyKey, (int)Ber.ReadSigned(boots), (int)Ber.ReadSigned(time), salt, scoped);
                var plainOffset = 0;
                scopedTag = Ber.Read(plain, ref plainOffset, out scoped);
            }
            if (scopedTag != Ber.Sequence)
                return null;

            var scopedOffset = 0;
            Ber.Read(scoped, ref scopedOffset, out _);
            Ber.Read(scoped, ref scopedOffset, out _);
            var pduTag = Ber.Read(scoped, ref scopedOffset, out var pdu);
            var isReport = pduTag == (byte)PduType.Report;
            if ((!isReport && pduTag != (byte)PduType.Response) || (!authenticated && !isReport && param.Authentication != AuthenticationDigests.None))
                return null;

            // Discovery and reports carry the agent's engine values.
            if (param.EngineId.Length == 0 || isReport)
            {
                if (param.EngineId.Length == 0)
                    param.EngineId = engineId;
                param.EngineBoots = (int)Ber.ReadSigned(boots);
                param.EngineTime = (int)Ber.ReadSigned(time);
            }
            return Pdu.Decode(pduTag, pdu);
        }

        private static byte[] Sequence(byte[] content)
        {
            using (var output = new MemoryStream())
            {
                Ber.Write(output, Ber.Sequence, content);
                return output.ToArray();
            }
        }
    }
}
