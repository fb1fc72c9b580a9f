namespace LS.Enums
{
    /// <summary>
    /// Licensed features of the remote (Echo) scanning pages as FeatureError.aspx takes them
    /// (FeatureErrorType).
    /// </summary>
    public enum LicFeatureType
    {
        Echo = (int)FeatureErrorType.LSAgent
    }
}
