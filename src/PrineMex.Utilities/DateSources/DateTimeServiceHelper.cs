using System;

namespace PrineMex.Utilities.DateSources
{
    /// <summary>
    /// Gives code without a date-time service of its own the service's clock; the service sets it at start. Until
    /// then the local clock is used.
    /// </summary>
    public static class DateTimeServiceHelper
    {
        private static IDateTimeService _instance;

        public static void SetInstance(IDateTimeService dateTimeService)
        {
            _instance = dateTimeService;
        }

        public static DateTime GetDatabaseDateTime()
        {
            return _instance?.GetDatabaseDateTime() ?? DateTime.Now;
        }
    }
}
