namespace LS.Enums
{
    /// <summary>
    /// Licensed features of the asset pages as FeatureError.aspx takes them (FeatureErrorType).
    /// </summary>
    public enum LicenseFeature
    {
        XENSERVER = (int)FeatureErrorType.VirtualXen,
        AZURE = (int)FeatureErrorType.Azure,
        Intune = (int)FeatureErrorType.Uem
    }
}
