/*
 * Holds the current license and its derived flags, and refreshes them from the database through
 * the file-license and trial factories. RefreshLicense is the entry point. It skips all work when
 * the caller's update stamp is unchanged and the last check was less than 15 minutes ago.
 * Otherwise it rebuilds the license in CheckLicense, exits the process if running is not allowed
 * or there are too many scan servers, publishes the license, and then updates the agent trial
 * through a database function. Readers use License and the flag properties, which CheckLicense
 * sets on every full refresh.
 */
using System;
using System.Data;
using PrineMex.Domain;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.License.Permissions;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Licenses
{
    /// <summary>
    /// Cache to hold information about the current license.
    /// </summary>
    public class LicenseCache : ILicenseCache
    {
        /// <summary>
        /// Guards reads and writes of _license made through the License property.
        /// </summary>
        private readonly object _lock = new object();

        private ILicense _license;

        /// <summary>
        /// _lastLicenseUpdate holds the stamp the caller passed on the previous refresh.
        /// _lastLicenseCheck holds the database time of the last full check. Together they drive
        /// the 15-minute skip in RefreshLicense.
        /// </summary>
        private DateTime? _lastLicenseUpdate;
        private DateTime? _lastLicenseCheck;

        private bool _hasLicense;
        public bool HasLicense
        {
            get { return _hasLicense; }
            private set { _hasLicense = value; }
        }

        private bool _isTrialLicense;
        public bool IsTrialLicense
        {
            get { return _isTrialLicense; }
            private set { _isTrialLicense = value; }
        }

        private bool _isFreshInstall;
        public bool IsFreshInstall
        {
            get { return _isFreshInstall; }
            private set { _isFreshInstall = value; }
        }

        /// <summary>
        /// Copied from the built license on each refresh. CorrectAgentTrialDateIfNecessary derives
        /// the agent trial start from it.
        /// </summary>
        public DateTime LicenseEndDate;

        private LicenseType _licenseType;
        public LicenseType LicenseType
        {
            get { return _licenseType; }
            private set { _licenseType = value; }
        }

        private LicenseStatus _licenseStatus;
        public LicenseStatus LicenseStatus
        {
            get { return _licenseStatus; }
            private set { _licenseStatus = value; }
        }

        private readonly RalvorixLicenseFactory _lsLicFact;
        private readonly TrialLicenseFactory _trialFact;
        /// <summary>
        /// Not readonly because CorrectAgentTrialDateIfNecessary can replace it with a new checker
        /// over the registry key it has just rewritten.
        /// </summary>
        private AgentTrialChecker _agentTrialChecker;
        private IAlphaTrialChecker _alphaTrialChecker;
        private readonly IPasswordEncoder _staticKeyDecoder;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Server name attached to every database log entry written by this class. Unlike the other
        /// arguments, it isn't checked for null.
        /// </summary>
        private readonly string _scanServer;

        /// <summary>
        /// Initializes a new instance of the LicenseCache class.
        /// </summary>
        public LicenseCache(
            RalvorixLicenseFactory lsLicFact,
            TrialLicenseFactory trialFact,
            AgentTrialChecker agentTrialChecker,
            IAlphaTrialChecker alphaTrialChecker,
            IPasswordEncoder staticKeyDecoder,
            IDateTimeService dateTimeService,
            string scanServer)
        {
            _lsLicFact = lsLicFact ?? throw new ArgumentNullException("lsLicenseFactory");
            _trialFact = trialFact ?? throw new ArgumentNullException("trialFactory");
            _agentTrialChecker = agentTrialChecker ?? throw new ArgumentNullException("agentTrialChecker");
            _alphaTrialChecker = alphaTrialChecker ?? throw new ArgumentNullException("alphaTrialChecker");
            _staticKeyDecoder = staticKeyDecoder ?? throw new ArgumentNullException("staticKeyDecoder");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            _scanServer = scanServer;
        }

        public ILicense License
        {
            get
            {
                lock (_lock)
                {
                    return _license;
                }
            }
            private set
            {
                lock (_lock)
                {
                    _license = value;
                }
            }
        }

        /// <summary>
        /// Update the license according to the given license information.
        /// </summary>
        public void RefreshLicense(DateTime? lastUpdate, IDbConnection conn, bool skipScanServerLimit = false)
        {
            try
            {
                // Example: if lastUpdate equals the stored stamp and the last check was 10 minutes
                // ago by database time, the call returns at once. After 16 minutes, with a
                // different lastUpdate, or before any check has run, the full refresh runs.
                if (_lastLicenseUpdate == lastUpdate && _lastLicenseCheck.HasValue
                    && (_lastLicenseCheck.Value > _dateTimeService.GetDatabaseDateTime().AddMinutes(-15)))
                {
                    return;
                }

                // Both stamps are set before the license is built. If a later step throws, a
                // repeat call with the same lastUpdate within 15 minutes returns without retrying.
                _lastLicenseUpdate = lastUpdate;

                // Past the alpha date the process exits with code 0, and nothing after this line
                // runs.
                if (!_alphaTrialChecker.IsValidAlphaDate())
                {
                    Logging.Info(@"After alpha expiration");
                    Environment.Exit(0);
                }

                _lastLicenseCheck = _dateTimeService.GetDatabaseDateTime();

                // Order matters. The license is built and vetted first, and only a license that
                // passes is stored in License. The agent trial step comes last because it reads
                // HasLicense and IsTrialLicense, which CheckLicense sets.
                var currentLicense = CheckLicense(conn);
                CheckIfAllowedToRun(currentLicense);

                // skipScanServerLimit lets a caller publish the license without counting scan
                // servers.
                if (!skipScanServerLimit)
                {
                    CheckForScanServerLimits(currentLicense, conn);
                }

                License = currentLicense;
                CheckForAgentTrial(conn, _agentTrialChecker);
            }
            catch (Exception ex)
            {
                // Any failure is logged to the database with the server name, then rethrown with
                // its original stack.
                DbLogging.LogToDB(ScanningErrorType.Warning, @"License Exception LicenseCache.RefreshLicense() - " + ex.Message, _scanServer);
                throw;
            }
        }

        private ILicense CheckLicense(IDbConnection dbConn)
        {
            // The trial license is built first because its status is passed into the file-license
            // factory. Only the file license is returned and stored.
            var trialLicense = _trialFact.Build(dbConn);
            RalvorixLicense licFile = _lsLicFact.Build(dbConn, trialLicense.Status);

            LicenseType = licFile.Type;
            LicenseStatus = licFile.Status;
            // HasLicense needs both a valid alpha date and an order reference that isn't the empty
            // string.
            HasLicense = _alphaTrialChecker.IsValidAlphaDate() && licFile.OrderReference != string.Empty;
            LicenseEndDate = licFile.LicenseEndDate;
            // A license of type Unlicensed is treated as a trial, which enables the agent trial
            // date correction.
            IsTrialLicense = licFile.Type == LicenseType.Unlicensed;

            return licFile;
        }

        /// <summary>
        /// Logs the order reference, or a fixed label for non-Ralvorix licenses, and then exits the
        /// process.
        /// </summary>
        private static void CheckIfAllowedToRun(ILicense license)
        {
            if (license.IsAllowedToRunRalvorix())
            {
                return;
            }

            var lic = license as RalvorixLicense;

            Logging.Info((lic?.OrderReference ?? "LsFileLicense") + " not legal, shutting down...");
            Logging.Info("Go to http://license.vendor.example/ to get the license.");

            Environment.Exit(0);
        }

        private void CheckForScanServerLimits(ILicense license, IDbConnection conn)
        {
			try
			{
				// When the license reports too many scan servers for this connection, two warnings
				// go to the database and the process exits with code 0.
				if (license.IsOverScanServerLimit(conn))
				{
					DbLogging.LogToDB(ScanningErrorType.Warning, @"Number of scanservers exceeds the amount of allowed scanservers.", _scanServer);
					DbLogging.LogToDB(ScanningErrorType.Warning, @"Contact support@vendor.example or your local reseller to get a new license.", _scanServer);
					Logging.Info(@"Number of scanservers exceeds the amount of allowed scanservers. Shutting down...");
					Environment.Exit(0);
				}
			}
			catch (Exception ex)
			{
				DbLogging.LogToDB(ScanningErrorType.Warning, @"License Exception LicenseCache.RefreshLicense() - " + ex.Message, _scanServer);
				throw ex;
			}
        }

        private void CheckForAgentTrial(IDbConnection dbConn, AgentTrialChecker checker)
        {
            // Runs first so that the checker used below reads the corrected start date on a fresh
            // trial install.
            CorrectAgentTrialDateIfNecessary(dbConn);

            var agentTrialStartDate = checker.CheckIfAgentTrialVersion(dbConn);

            // With no agent trial start, or with no license, the database function is called with
            // no argument. Otherwise it receives the start date.
            if (!agentTrialStartDate.HasValue || !HasLicense)
            {
                DB.Instance.ExecuteNonQuery(dbConn, @"SELECT dbo.StUpdateAgentTrial();", new IDbDataParameter[0]);
                return;
            }

            // The date is sent as a string in the yyyyMMdd hh:mm:ss pattern, the same pattern
            // RegistryTrialStartLookup parses.
            DB.Instance.ExecuteNonQuery(dbConn, @"SELECT dbo.StUpdateAgentTrial(@AgentTrialStartDate);", new[] { DB.Instance.NewDBParameter("AgentTrialStartDate", agentTrialStartDate.Value.ToString(@"yyyyMMdd hh:mm:ss")) });
        }

        /// <summary>
        /// Moves the agent trial start to 20 days before the license end date for a fresh trial install.
        /// </summary>
        private void CorrectAgentTrialDateIfNecessary(IDbConnection dbConn)
        {
            // Only trial licenses on a fresh install are corrected; every other case returns here.
            if (!IsTrialLicense || !IsFreshInstall)
            {
                return;
            }

            var storedDate = _agentTrialChecker.GetAgentTrialEndDate(dbConn);
            // If the stored end date differs from LicenseEndDate, the registry start is rewritten
            // to 20 days before LicenseEndDate. For example, an end date 20 days from today gives
            // a start of today. The checker is then rebuilt with the same key, decoder and length
            // of 20 that LicenseCacheBuilder uses.
            if (storedDate.Value != LicenseEndDate)
            {
                Registry.Registry3264Bit.GenerateTrial(CommonConstants.RegAgentTrialStart, _staticKeyDecoder, LicenseEndDate.AddDays(-20));
                _agentTrialChecker = new AgentTrialChecker(new Licenses.LicenseFactories.TrialStart.RegistryTrialStartLookup(CommonConstants.RegAgentTrialStart, _staticKeyDecoder), _dateTimeService, 20);
            }
        }
    }
}
