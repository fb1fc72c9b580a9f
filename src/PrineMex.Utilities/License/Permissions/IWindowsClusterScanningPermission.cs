namespace PrineMex.Utilities.License.Permissions
{
    /// <summary>
    /// Whether the licence lets the scanner read Windows failover clusters.
    /// </summary>
    public interface IWindowsClusterScanningPermission
    {
        bool IsWindowsClusterScanningAllowed();
    }
}
