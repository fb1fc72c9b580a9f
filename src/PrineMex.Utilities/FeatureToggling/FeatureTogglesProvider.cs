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

        /// <summary>
        /// Every toggle with its current value, as a JSON object.
        /// </summary>
        public static string GetAsJson()
        {
            var toggles = new System.Collections.Generic.SortedDictionary<string, bool>();
            foreach (var property in typeof(FeatureTogglesProvider).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                if (property.PropertyType == typeof(bool))
                {
                    toggles[property.Name] = (bool)property.GetValue(null);
                }
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(toggles, Newtonsoft.Json.Formatting.Indented);
        }

        private static bool IsEnabled(string toggleName)
        {
            bool enabled;
            return bool.TryParse(ConfigurationManager.AppSettings[toggleName], out enabled) && enabled;
        }
    }
}
