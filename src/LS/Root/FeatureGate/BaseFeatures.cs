using LS.Enums;

namespace LS.Root.FeatureGate
{
    /// <summary>
    /// Licensed features whose pages show the feature error page (FeatureError.aspx?feature=)
    /// when the licence gives no access; the numbers are the page's FeatureErrorType.
    /// </summary>
    public enum BaseFeatures
    {
        ChromeOsDevices = FeatureErrorType.ChromeOs
    }
}
