using PacketDotNet;
using Ralvorix.PassiveScanning.Domain;
using SMBLibrary.NetBios;
using SMBLibrary.SMB1;

namespace Ralvorix.PassiveScanning.Tools
{
    /// <summary>
    /// Reads the native OS that an SMB1 session setup carries, in either direction.
    /// </summary>
    public static class SmbParser
    {
        /// <summary>
        /// Returns null when the segment holds no complete SMB1 session setup with a native OS.
        /// </summary>
        public static SmbData Parse(TcpPacket tcpPacket)
        {
            byte[] payload = tcpPacket?.PayloadData;
            if (payload == null || payload.Length == 0)
            {
                return null;
            }

            try
            {
                SessionPacket sessionPacket = SessionPacket.GetSessionPacket(payload, 0);
                if (!(sessionPacket is SessionMessagePacket) || !SMB1Header.IsValidSMB1Header(sessionPacket.Trailer))
                {
                    return null;
                }

                foreach (SMB1Command command in SMB1Message.GetSMB1Message(sessionPacket.Trailer).Commands)
                {
                    string nativeOs = GetNativeOs(command);
                    if (!string.IsNullOrWhiteSpace(nativeOs))
                    {
                        return new SmbData { NativeOs = nativeOs };
                    }
                }
            }
            catch
            {
                // A segment that is cut short or is not SMB1 carries nothing to read.
            }

            return null;
        }

        private static string GetNativeOs(SMB1Command command)
        {
            switch (command)
            {
                case SessionSetupAndXRequest request:
                    return request.NativeOS;
                case SessionSetupAndXRequestExtended request:
                    return request.NativeOS;
                case SessionSetupAndXResponse response:
                    return response.NativeOS;
                case SessionSetupAndXResponseExtended response:
                    return response.NativeOS;
                default:
                    return null;
            }
        }
    }
}
