using LS.Enums;

namespace LS.Extensions
{
    /// <summary>
    /// The icon (under images/) of a licence or feature notice: the error icon when the asset
    /// limit is reached or exceeded, else the warning icon.
    /// </summary>
    public static class FeatureErrorTypeExtension
    {
        public static string GetIcon(this FeatureErrorType feature)
        {
            return feature == FeatureErrorType.ScanTreeAtLimit || feature == FeatureErrorType.ScanTreeExceeded ? "Error24.png" : "Warning32.png";
        }
    }
}
