namespace LS.Enums
{
    /// <summary>
    /// Licence problems that the page header explains with a FeatureError.aspx notice (the value
    /// is the notice's FeatureErrorType).
    /// </summary>
    public enum LicenseIssue
    {
        ExplainState = FeatureErrorType.LicenseWarning
    }
}
