using System;

namespace PrineMex.Utilities.DateSources
{
    /// <summary>
    /// Date source for code that runs without asking the database its time: every time is the
    /// machine's own clock.
    /// </summary>
    public class DummyDateTimeService : IDateTimeService
    {
        public DateTime GetDatabaseDateTime()
        {
            return DateTime.Now;
        }

        public DateTime GetServiceDateTime()
        {
            return DateTime.Now;
        }

        public DateTime GetUtcDateTime()
        {
            return DateTime.UtcNow;
        }

        public DateTime GetServiceDate()
        {
            return DateTime.Today;
        }

        public double GetCurrentServiceAndUtcTimeDifference()
        {
            return Math.Round(DateTime.Now.Subtract(DateTime.UtcNow).TotalHours, 1);
        }

        public double GetDatabaseAndUtcTimeDifference()
        {
            return GetCurrentServiceAndUtcTimeDifference();
        }

        public DateTime DatabaseToUtcDateTime(DateTime input)
        {
            return input.ToUniversalTime();
        }

        public DateTime ConvertFromLec(DateTime input, string table, string field)
        {
            return input.ToLocalTime();
        }

        public void Reset()
        {
        }
    }
}
