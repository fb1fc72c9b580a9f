// Stands in for Rebex.Net.ImapExceptionStatus (Rebex components, paid): what kind of IMAP failure happened.
namespace Rebex.Net
{
    public enum ImapExceptionStatus
    {
        Success = 0,
        ConnectFailure = 1,
        ReceiveFailure = 2,
        SendFailure = 3,
        ProtocolError = 4,
        Timeout = 5,
        ConnectionClosed = 6,
        UnclassifiableError = 7,
    }
}
