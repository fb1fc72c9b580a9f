// Stands in for SMBLibrary.SMBTransportType (SMBLibrary): how the client reaches the server.
namespace SMBLibrary
{
    public enum SMBTransportType
    {
        /// <summary>NetBIOS over TCP, port 139.</summary>
        NetBiosOverTCP,

        /// <summary>SMB directly over TCP, port 445.</summary>
        DirectTCPTransport
    }
}
