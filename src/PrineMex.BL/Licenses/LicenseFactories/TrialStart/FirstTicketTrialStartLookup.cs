/*
 * Supplies a trial start date from the repository's first-ticket date, converted by
 * Utils.FixDbNullNullableDateTime. Any exception from the query is logged at debug level and
 * turned into null, so callers get no date rather than an exception.
 */
using System;
using System.Data;
using PrineMex.Utilities;
using PrineMex.Utilities.License.TrialStart;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Licenses.LicenseFactories.TrialStart
{
    public class FirstTicketTrialStartLookup : ITrialStartLookup
    {
        private readonly ISqlRepository _sqlRepository;
        private readonly object _lock = new object();

        public FirstTicketTrialStartLookup(ISqlRepository sqlRepository)
        {
            _sqlRepository = sqlRepository ?? throw new ArgumentNullException(nameof(sqlRepository));
        }

        public DateTime? GetTrialStart(IDbConnection connection)
        {
            try
            {
                object dateValue;
                // Serializes repository calls made through this instance. The conversion happens
                // after the lock is released.
                lock (_lock)
                {
                    dateValue = _sqlRepository.GetFirstTicketDate(DB.Instance, connection);
                }
                return Utils.FixDbNullNullableDateTime(dateValue);
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "getfirstticket error");
                return null;
            }
        }
    }
}
