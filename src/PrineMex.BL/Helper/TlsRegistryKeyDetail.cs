namespace PrineMex.BL.Helper
{
    /// <summary>
    /// Keys below SCHANNEL\Protocols that tell which TLS versions the machine allows.
    /// </summary>
    internal static class TlsRegistryKeyDetail
    {
        /// <summary>The TLS 1.2 client settings.</summary>
        public const string SubKeypath64BitTlsTwoDot0 = @"TLS 1.2\Client";
    }
}
