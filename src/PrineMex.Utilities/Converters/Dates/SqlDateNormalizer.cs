using System;

namespace PrineMex.Utilities.Converters.Dates
{
    /// <summary>
    /// Limits of the dates SQL Server's datetime columns hold.
    /// </summary>
    public static class SqlDateNormalizer
    {
        /// <summary>The earliest datetime SQL Server stores (1 January 1753).</summary>
        public static readonly DateTime MinDate = new DateTime(1753, 1, 1);
    }
}
