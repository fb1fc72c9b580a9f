namespace LS.Enums
{
    /// <summary>
    /// Licensed features by the number of their notice on FeatureError.aspx (FeatureErrorType);
    /// pages pass the number, e.g. (LicenseFeatures)38 for Asset Radar.
    /// </summary>
    public enum LicenseFeatures
    {
    }
}
