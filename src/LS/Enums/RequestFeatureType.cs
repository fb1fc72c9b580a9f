namespace LS.Enums
{
    /// <summary>
    /// Licensed scanning features of the credential types as FeatureError.aspx takes them
    /// (FeatureErrorType): cloud (AWS, Azure), Office 365, Intune, vCenter and the other advanced
    /// scanning.
    /// </summary>
    public enum RequestFeatureType
    {
        EC2Scanning = (int)FeatureErrorType.AwsCloudScanning,
        Office365Scanning = (int)FeatureErrorType.Office365,
        IntuneScanning = (int)FeatureErrorType.Uem,
        VCenterScanning = (int)FeatureErrorType.VirtualEnvironments,
        AdvancedScanning = (int)FeatureErrorType.LsFeatureError
    }
}
