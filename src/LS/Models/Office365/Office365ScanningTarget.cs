namespace LS.Models.Office365
{
    /// <summary>
    /// An Office 365 tenant to scan (tecit.tblSSOffice365).
    /// </summary>
    public class Office365ScanningTarget : ScanningTarget
    {
    }
}
