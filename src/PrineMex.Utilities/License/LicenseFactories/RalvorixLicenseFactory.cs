using System;
using System.Data;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.License.LicenseFactories
{
    /// <summary>
    /// Builds the licence from the stored key. A key that cannot be read or does not check out leaves the install
    /// unlicensed with the trial's status; a key that does not verify is Invalid, one past its end date Expired,
    /// one whose order is blacklisted Blacklisted.
    /// </summary>
    public class RalvorixLicenseFactory
    {
        private readonly ILicenseInformationSource _source;
        private readonly IFilter<string> _blacklist;
        private readonly ICounter _assetCounter;
        private readonly ICounter _scanServerCounter;
        private readonly IDateTimeService _dateTimeService;

        public RalvorixLicenseFactory(ILicenseInformationSource source, IFilter<string> blacklist, ICounter assetCounter, ICounter scanServerCounter, IDateTimeService dateTimeService)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _blacklist = blacklist ?? throw new ArgumentNullException(nameof(blacklist));
            _assetCounter = assetCounter ?? throw new ArgumentNullException(nameof(assetCounter));
            _scanServerCounter = scanServerCounter ?? throw new ArgumentNullException(nameof(scanServerCounter));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public RalvorixLicense Build(IDbConnection connection, LicenseStatus trialStatus)
        {
            LicenseInformation info;
            try
            {
                info = _source.GetLicenseInformation(connection, trialStatus);
            }
            catch (Exception ex)
            {
                Logging.Logging.DBG(ex, "The stored license key could not be read");
                info = null;
            }

            if (info == null)
            {
                return new RalvorixLicense(LicenseType.Unlicensed, trialStatus, string.Empty, string.Empty, DateTime.MinValue, 0, 1, _assetCounter, _scanServerCounter);
            }

            LicenseStatus status;
            if (_blacklist.IsMatch(info.OrderReference))
                status = LicenseStatus.Blacklisted;
            else if (!info.Verified)
                status = LicenseStatus.Invalid;
            else if (_dateTimeService.GetDatabaseDateTime() > info.LicenseEndDate)
                status = LicenseStatus.Expired;
            else
                status = LicenseStatus.Valid;

            return new RalvorixLicense(info.Type, status, info.OrderReference, info.OrderedByEmail, info.LicenseEndDate, info.AllowedAssets, info.AllowedServers, _assetCounter, _scanServerCounter);
        }
    }
}
