namespace LS.Models.ChromeOs
{
    /// <summary>
    /// A Google Workspace domain whose Chrome OS devices are scanned (qtpluginLc_d.Yk).
    /// </summary>
    public class ChromeOsScanningTarget : ScanningTarget
    {
    }
}
