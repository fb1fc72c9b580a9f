using LS.Enums;

namespace LS
{
    /// <summary>
    /// Licensed cloud features as FeatureError.aspx takes them (FeatureErrorType).
    /// </summary>
    public enum Feature
    {
        ChromeOs = (int)FeatureErrorType.ChromeOs,
        LsAgent = (int)FeatureErrorType.LSAgent
    }
}
