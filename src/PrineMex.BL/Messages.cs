namespace PrineMex.BL
{
    /// <summary>
    /// Texts the business layer stores or compares with.
    /// </summary>
    internal static class Messages
    {
        /// <summary>The value an SNMP agent gives for an object it does not have (as SnmpSharpNet writes it).</summary>
        public const string NotAvailable = "SNMP No-Such-Object";

        /// <summary>What an OID row holds when the agent gave no value for it.</summary>
        public const string Oid_false = "false";

        /// <summary>The error stored on a scanning target whose scan failed without telling why.</summary>
        public const string ScanerrorUnkown = "Unknown scan error";
    }
}
