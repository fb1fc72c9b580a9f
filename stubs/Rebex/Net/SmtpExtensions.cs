// Stands in for Rebex.Net.SmtpExtensions (Rebex components, paid): the SMTP extensions a client may use.
using System;

namespace Rebex.Net
{
    [Flags]
    public enum SmtpExtensions
    {
        None = 0,
        Pipelining = 0x1,
        EightBitMime = 0x2,
        DSN = 0x4,
        StartTLS = 0x8,
        AuthLogin = 0x10,
        AuthPlain = 0x20,
        AuthCramMD5 = 0x40,
        AuthNtlm = 0x80,
        AuthGssApi = 0x100,
        AuthXOAuth2 = 0x200,
        Chunking = 0x400,
        BinaryMime = 0x800,
        Size = 0x1000,
        All = 0x1FFFFF,
    }
}
