using System.Configuration;

namespace PrineMex.Utilities.FeatureToggling
{
    /// <summary>
    /// Feature toggles, read from the appSettings of the running program's configuration file under
    /// the toggle's own name. A toggle that is not set, or not a boolean, is off.
    /// </summary>
    public static class FeatureTogglesProvider
    {
        public static bool IsDeviceRecognitionExtendedFingerPrintEnabled => IsEnabled(nameof(IsDeviceRecognitionExtendedFingerPrintEnabled));

        public static bool IsAutoUpdateEnabled => IsEnabled(nameof(IsAutoUpdateEnabled));

        public static bool IsAutoUpdatePhoneHomeEnabled => IsEnabled(nameof(IsAutoUpdatePhoneHomeEnabled));

        private static bool IsEnabled(string toggleName)
        {
            bool enabled;
            return bool.TryParse(ConfigurationManager.AppSettings[toggleName], out enabled) && enabled;
        }
    }
}
