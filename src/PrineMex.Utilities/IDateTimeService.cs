using System;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Gives the current time as the database and the service see it.
    /// </summary>
    public interface IDateTimeService
    {
        DateTime GetDatabaseDateTime();

        /// <summary>
        /// The current time of the service's machine.
        /// </summary>
        DateTime GetServiceDateTime();

        /// <summary>
        /// The current time in UTC.
        /// </summary>
        DateTime GetUtcDateTime();
    }
}
