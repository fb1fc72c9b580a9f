namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// The separators of the scan configuration text sent to the agents: fields of a line are split on tabs, lines
    /// on CRLF (as the agent's InventoryComputer reads them).
    /// </summary>
    internal static class ScanConfig
    {
        public const string ScanConfigDirSep = "\t";

        public const string ScanConfigAltDirSep = "\r\n";
    }
}
