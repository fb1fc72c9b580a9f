namespace LS.DAL.Windows
{
    /// <summary>
    /// The Windows clusters the scanning service finds (tblWindowsCluster).
    /// </summary>
    public class WindowsClusterRepository
    {
    }
}
