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
    }
}
