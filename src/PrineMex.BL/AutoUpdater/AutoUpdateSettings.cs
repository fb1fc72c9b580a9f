/*
 * Reads six auto-update settings from configuration once and serves them through read-only static
 * properties. The static constructor calls ReadSettings, which passes each key to Settings.Read
 * along with a fallback value and stores the result in a private field. Each getter only returns
 * its field. Because nothing calls ReadSettings again, the values stay fixed for the life of the
 * process.
 */
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Helpers;

namespace PrineMex.BL.AutoUpdater
{
    public class AutoUpdateSettings
    {
        private static double _autoUpdateCheckPendingUpdateCycleInMinutes;
        private static double _autoUpdateCheckServiceUpdateCycleInHours;
        private static ConfigurationEnvironment _autoUpdateEnvironment;
        private static double _autoUpdateRequisitesJobCycleInHours;
        private static double _autoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds;
        private static double _autoUpdatePhoneHomeJobCycleInMinutes;

        /// <summary>
        /// Runs once, before the first access to any static member. If ReadSettings throws, the
        /// runtime wraps the exception in a TypeInitializationException and the type stays
        /// unusable.
        /// </summary>
        static AutoUpdateSettings()
        {            
            ReadSettings();
        }

        /// <summary>
        /// Units differ by key, as the names state, so callers must convert before building timers.
        /// For example, the 30 passed for the user-triggered check means 30 seconds, while the 24
        /// for the service check means 24 hours.
        /// </summary>
        private static void ReadSettings()
        {
            _autoUpdateCheckPendingUpdateCycleInMinutes = Settings.Read("AutoUpdateCheckPendingUpdateCycleInMinutes", 5d);
            _autoUpdateCheckServiceUpdateCycleInHours = Settings.Read("AutoUpdateCheckServiceUpdateCycleInHours", 24d);
            _autoUpdateEnvironment = Settings.Read("AutoUpdateEnvironment", ConfigurationEnvironment.Production);
            _autoUpdateRequisitesJobCycleInHours = Settings.Read("AutoUpdateRequisitesJobCycleInHours", 24d);
            _autoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds = Settings.Read("AutoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds", 30d);
            _autoUpdatePhoneHomeJobCycleInMinutes = Settings.Read("AutoUpdatePhoneHomeJobCycleInMinutes", 60d);
        }

        public static double AutoUpdateCheckPendingUpdateCycleInMinutes
        {
            get { return _autoUpdateCheckPendingUpdateCycleInMinutes; }
        }

        public static double AutoUpdateCheckServiceUpdateCycleInHours
        {
            get { return _autoUpdateCheckServiceUpdateCycleInHours; }
        }

        public static double AutoUpdateRequisitesJobCycleInHours
        {
            get { return _autoUpdateRequisitesJobCycleInHours; }
        }

        public static double AutoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds
        {
            get { return _autoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds; }
        }

        public static double AutoUpdatePhoneHomeJobCycleInMinutes
        {
            get { return _autoUpdatePhoneHomeJobCycleInMinutes; }
        }

        public static ConfigurationEnvironment AutoUpdateEnvironment
        {
            get { return _autoUpdateEnvironment; }
        }
    }
}
