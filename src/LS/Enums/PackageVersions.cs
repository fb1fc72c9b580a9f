namespace LS.Enums
{
    /// <summary>
    /// Licensed server products as FeatureError.aspx takes them (FeatureErrorType).
    /// </summary>
    public enum PackageVersions
    {
        VMWARE_SERVER = (int)FeatureErrorType.VirtualEnvironments
    }
}
