using System;
using System.Data;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.License.TrialStart;

namespace PrineMex.Utilities.License.LicenseFactories
{
    /// <summary>
    /// Builds the trial: it runs for the given number of days from the earliest known start (from now when nothing
    /// has started it yet) and is Expired after that.
    /// </summary>
    public class TrialLicenseFactory
    {
        private readonly ITrialStartLookup _trialStartLookup;
        private readonly IDateTimeService _dateTimeService;
        private readonly int _trialDays;
        private readonly ICounter _assetCounter;
        private readonly ICounter _scanServerCounter;

        public TrialLicenseFactory(ITrialStartLookup trialStartLookup, IDateTimeService dateTimeService, int trialDays, ICounter assetCounter, ICounter scanServerCounter)
        {
            _trialStartLookup = trialStartLookup ?? throw new ArgumentNullException(nameof(trialStartLookup));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _trialDays = trialDays;
            _assetCounter = assetCounter ?? throw new ArgumentNullException(nameof(assetCounter));
            _scanServerCounter = scanServerCounter ?? throw new ArgumentNullException(nameof(scanServerCounter));
        }

        public RalvorixLicense Build(IDbConnection connection)
        {
            var now = _dateTimeService.GetDatabaseDateTime();
            var start = _trialStartLookup.GetTrialStart(connection) ?? now;
            var end = start.AddDays(_trialDays);
            var status = now <= end ? LicenseStatus.Valid : LicenseStatus.Expired;
            return new RalvorixLicense(LicenseType.Unlicensed, status, string.Empty, string.Empty, end, 0, 1, _assetCounter, _scanServerCounter);
        }
    }
}
