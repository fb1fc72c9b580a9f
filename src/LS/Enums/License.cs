namespace LS.Enums
{
    /// <summary>
    /// Licensed features of the Intune asset pages as FeatureError.aspx takes them (FeatureErrorType).
    /// </summary>
    public enum License
    {
        Intune = (int)FeatureErrorType.Uem
    }
}
