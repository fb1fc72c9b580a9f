namespace LS.Models.Intune
{
    /// <summary>
    /// A Microsoft Intune tenant to scan (dbo.IntuneScanningTarget).
    /// </summary>
    public class IntuneScanningTarget : ScanningTarget
    {
    }
}
