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

        DateTime DatabaseToUtcDateTime(DateTime input);

        /// <summary>
        /// A value received from the cloud platform, for the given table and column, in database
        /// time.
        /// </summary>
        DateTime ConvertFromLec(DateTime input, string table, string field);

        /// <summary>
        /// Today's date on the service's machine.
        /// </summary>
        DateTime GetServiceDate();

        /// <summary>
        /// Hours between the service's clock and UTC.
        /// </summary>
        double GetCurrentServiceAndUtcTimeDifference();

        /// <summary>
        /// Hours between the database's clock and UTC.
        /// </summary>
        double GetDatabaseAndUtcTimeDifference();

        /// <summary>
        /// Measures the database's clock again.
        /// </summary>
        void Reset();
    }
}
