namespace PrineMex.Utilities.License.Permissions
{
    /// <summary>
    /// Whether the licence lets the scanner read SQL Server instances.
    /// </summary>
    public interface ISqlServerScanningPermission
    {
        bool IsSqlServerScanningAllowed();
    }
}
