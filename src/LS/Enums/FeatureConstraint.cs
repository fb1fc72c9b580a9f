namespace LS.Enums
{
    /// <summary>
    /// Licensed features of the extra data (PowerShell) asset page as FeatureError.aspx takes them
    /// (FeatureErrorType).
    /// </summary>
    public enum FeatureConstraint
    {
        PowerShell = (int)FeatureErrorType.CustomInfo
    }
}
