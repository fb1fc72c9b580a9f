using System;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Gives the current time as the database and the service see it.
    /// </summary>
    public interface IDateTimeService
    {
        DateTime GetDatabaseDateTime();
    }
}
