namespace LS.Enums
{
    /// <summary>
    /// Licensed features as FeatureError.aspx takes them (its "feature" value).
    /// </summary>
    public enum Features
    {
        virtualization = (int)FeatureErrorType.VirtualEnvironments,
        vCenter = (int)FeatureErrorType.VirtualEnvironments,
        AwsInventory = (int)FeatureErrorType.AWS,
        UNLIMITED_ASSETS = (int)FeatureErrorType.ScanTreeExceeded
    }
}
