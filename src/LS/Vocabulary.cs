using LS.Enums;

namespace LS
{
    /// <summary>
    /// Names the asset sections use for licensed features.
    /// </summary>
    public static class Vocabulary
    {
        /// <summary>
        /// Licensed features as FeatureError.aspx takes them (FeatureErrorType).
        /// </summary>
        public enum Feature
        {
            Azure = (int)FeatureErrorType.Azure
        }
    }
}
