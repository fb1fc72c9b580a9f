namespace LS.Enums
{
    /// <summary>
    /// Licensed scanning features as FeatureError.aspx takes them (FeatureErrorType).
    /// </summary>
    public enum Feature
    {
        CLUSTER_INSTANCE_SCANNING = (int)FeatureErrorType.MsSQLClustersScanning,
        CredentialPriority = 36,
        Office365Data = FeatureErrorType.Office365,
        AutoUpdate = (int)FeatureErrorType.SsAutoupgrade,
        Limited = (int)FeatureErrorType.LsFeatureError
    }
}
