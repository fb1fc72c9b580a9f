// Stands in for SMBLibrary.Client.SMB1Client (SMBLibrary, as the service used it): connects and
// sends an SMB1 NEGOTIATE for "NT LM 0.12" without extended security; the server's answer carries
// its domain (or workgroup) and host name, which Connect keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SMBLibrary.Client
{
    public class SMB1Client
    {
        private const byte NegotiateCommand = 0x72;
        private const ushort UnicodeFlag = 0x8000;
        private TcpClient _client;

        public string Hostname { get; private set; }

        public string Domainname { get; private set; }

        public bool IsConnected => _client != null && _client.Connected;

        /// <summary>
        /// True when the server answered the negotiation; false when it could not be reached or
        /// does not speak SMB1 with this dialect.
        /// </summary>
        public bool Connect(IPAddress serverAddress, SMBTransportType transport)
        {
            int port = transport == SMBTransportType.DirectTCPTransport ? 445 : 139;
            try
            {
                _client = new TcpClient(serverAddress.AddressFamily);
                if (!_client.ConnectAsync(serverAddress, port).Wait(5000))
                {
                    Disconnect();
                    return false;
                }

                var stream = _client.GetStream();
                stream.ReadTimeout = 5000;
                if (transport == SMBTransportType.NetBiosOverTCP)
                {
                    SendSessionRequest(stream, serverAddress);
                }

                var negotiate = NegotiateRequest();
                stream.Write(negotiate, 0, negotiate.Length);
                return ReadNegotiateResponse(ReadPacket(stream));
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is AggregateException || ex is InvalidDataException)
            {
                Disconnect();
                return false;
            }
        }

        public void Disconnect()
        {
            _client?.Close();
            _client = null;
        }

        private static byte[] NegotiateRequest()
        {
            var smb = new List<byte> { 0xFF, (byte)'S', (byte)'M', (byte)'B', NegotiateCommand, 0, 0, 0, 0, 0x18 };
            smb.AddRange(BitConverter.GetBytes((ushort)(UnicodeFlag | 0x4000 | 0x0001)));
            smb.AddRange(new byte[12]);
            smb.AddRange(new byte[] { 0, 0, 0xFF, 0xFE, 0, 0, 0, 0 });
            var dialects = new List<byte> { 0x02 };
            dialects.AddRange(Encoding.ASCII.GetBytes("NT LM 0.12"));
            dialects.Add(0);
            smb.Add(0);
            smb.AddRange(BitConverter.GetBytes((ushort)dialects.Count));
            smb.AddRange(dialects);
            return Frame(0x00, smb);
        }

        private static void SendSessionRequest(NetworkStream stream, IPAddress serverAddress)
        {
            var body = new List<byte>();
            body.AddRange(EncodeNetBiosName("*SMBSERVER", 0x20));
            body.AddRange(EncodeNetBiosName("SCANNER", 0x00));
            var request = Frame(0x81, body);
            stream.Write(request, 0, request.Length);
            var answer = ReadPacket(stream, expectSmb: false);
            if (answer.Length == 0 || answer[0] != 0x82)
            {
                throw new InvalidDataException("The NetBIOS session was refused.");
            }
        }

        private static byte[] EncodeNetBiosName(string name, byte suffix)
        {
            var padded = Encoding.ASCII.GetBytes(name.PadRight(15).Substring(0, 15) + (char)suffix);
            var encoded = new List<byte> { 32 };
            foreach (byte b in padded)
            {
                encoded.Add((byte)('A' + (b >> 4)));
                encoded.Add((byte)('A' + (b & 0x0F)));
            }

            encoded.Add(0);
            return encoded.ToArray();
        }

        private static byte[] Frame(byte type, List<byte> body)
        {
            var packet = new List<byte> { type, (byte)(body.Count >> 16), (byte)(body.Count >> 8), (byte)body.Count };
            packet.AddRange(body);
            return packet.ToArray();
        }

        /// <summary>The packet with its 4-byte session header (type first) when expectSmb is false, otherwise its SMB message.</summary>
        private static byte[] ReadPacket(NetworkStream stream, bool expectSmb = true)
        {
            var header = ReadExactly(stream, 4);
            int length = (header[1] << 16) | (header[2] << 8) | header[3];
            var body = ReadExactly(stream, length);
            if (!expectSmb)
            {
                var whole = new byte[4 + body.Length];
                Buffer.BlockCopy(header, 0, whole, 0, 4);
                Buffer.BlockCopy(body, 0, whole, 4, body.Length);
                return whole;
            }

            return body;
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new IOException("The server closed the connection.");
                }

                read += n;
            }

            return buffer;
        }

        private bool ReadNegotiateResponse(byte[] smb)
        {
            if (smb.Length < 37 || smb[0] != 0xFF || smb[1] != 'S' || smb[4] != NegotiateCommand || BitConverter.ToUInt32(smb, 5) != 0)
            {
                return false;
            }

            bool unicode = (BitConverter.ToUInt16(smb, 10) & UnicodeFlag) != 0;
            int wordCount = smb[32];
            if (wordCount != 17)
            {
                return false;
            }

            int words = 33;
            ushort dialect = BitConverter.ToUInt16(smb, words);
            uint capabilities = BitConverter.ToUInt32(smb, words + 19);
            byte challengeLength = smb[words + 33];
            int data = words + 34 + 2;
            if (dialect == 0xFFFF || (capabilities & 0x80000000) != 0)
            {
                return true;
            }

            int offset = data + challengeLength;
            Domainname = ReadString(smb, ref offset, unicode);
            Hostname = ReadString(smb, ref offset, unicode);
            return true;
        }

        private static string ReadString(byte[] smb, ref int offset, bool unicode)
        {
            if (offset >= smb.Length)
            {
                return null;
            }

            int start = offset;
            if (unicode)
            {
                while (offset + 1 < smb.Length && (smb[offset] != 0 || smb[offset + 1] != 0))
                {
                    offset += 2;
                }

                string text = Encoding.Unicode.GetString(smb, start, offset - start);
                offset += 2;
                return text;
            }

            while (offset < smb.Length && smb[offset] != 0)
            {
                offset++;
            }

            string ascii = Encoding.ASCII.GetString(smb, start, offset - start);
            offset++;
            return ascii;
        }
    }
}
