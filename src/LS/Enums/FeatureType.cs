namespace LS.Enums
{
    /// <summary>
    /// Licensed features of the asset sections as FeatureError.aspx takes them (FeatureErrorType).
    /// </summary>
    public enum FeatureType
    {
        AzureInfo = (int)FeatureErrorType.Azure
    }
}
