/*
 * Runs an Office 365 scan through the client and persists what it returns. ScanOffice365 first
 * asks the client to check prerequisites and scans only when that check succeeds; otherwise it
 * hands back an empty result that carries the prerequisite errors. Save writes the result's errors
 * and organizations through the caller's context, then stamps the scanning target through a
 * separate context it opens itself. Interrupt clears the ScanNow flag on every target bound to a
 * given scan server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.IBL.Office365;
using PrineMex.IDL;
using PrineMex.IDL.Office365;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Office365
{
    public class Office365Manager : IOffice365Manager
    {
        private readonly IOffice365OrganizationRepository _office365OrganizationRepository;
        private readonly IOffice365ScanningTargetRepository _office365ScanningTargetRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IScanConfig _scanConfig;
        private readonly IDateTimeService _dateTimeService;
        private readonly IErrorRepository _errorRepository;
        private readonly IOffice365Client _office365Client;

        public Office365Manager(IOffice365Client office365Client,
            IErrorRepository errorRepository,
            IOffice365OrganizationRepository office365OrganizationRepository,
            IOffice365ScanningTargetRepository office365ScanningTargetRepository,
            IDbContextFactory dbContextFactory,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService)
        {
            _office365OrganizationRepository = office365OrganizationRepository ?? throw new ArgumentNullException(nameof(office365OrganizationRepository));
            _errorRepository = errorRepository ?? throw new ArgumentNullException(nameof(errorRepository));
            _office365ScanningTargetRepository = office365ScanningTargetRepository ?? throw new ArgumentNullException(nameof(office365ScanningTargetRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _office365Client = office365Client ?? throw new ArgumentNullException(nameof(office365Client));
        }
        
        /// <summary>
        /// A result is returned either way. When the prerequisite check fails, the result is a
        /// fresh, empty Office365ScanResult whose ScanningTargetErrors holds the prerequisite
        /// errors. When the check itself returned null, that list holds the single unknown-error
        /// message instead.
        /// </summary>
        public Office365ScanResult ScanOffice365(List<SystemCredential> credentials)
        {
            var prerequisites = _office365Client.PerformPrerequisites();
            var result = new Office365ScanResult();
            if (prerequisites != null && prerequisites.Success)
            {
                // The client's result replaces the empty instance created above, so nothing from
                // that default carries over.
                result = _office365Client.ScanOffice365(credentials, _scanConfig.ThisServer);
            }
            else
            {
                if (prerequisites != null)
                {
                    result.ScanningTargetErrors.AddRange(prerequisites.Errors);
                }
                else
                {
                    result.ScanningTargetErrors.Add(Messages.ScanerrorUnkown);
                }

            }

            return result;
        }

        /// <summary>
        /// Method to persist the results of the scan to the database and update the scanningtarget record.
        /// </summary>
        /// <param name="scanResult">The result of the scan to be persisted</param>
        /// <param name="dbContext">The database context to use for this transaction.</param>
        /// <param name="targetId">The id of the scanningtarget (as used by the target service), used to save scan errors persisted.</param>
        public void Save(Office365ScanResult scanResult, int targetId, IDbContext dbContext)
        {
            // Errors are stored first, then each organization, and the target update runs last.
            // Only the first two steps use dbContext; the target update opens its own context.
            _errorRepository.AddOrUpdateAndSave(scanResult.Errors, dbContext);

            foreach (var organization in scanResult.Organizations)
            {
                // Organizations are handled one by one, and each replacement saves immediately, so
                // a failure part way through leaves the earlier organizations already written.
                SaveOffice365OrgAndSave(organization, dbContext);
            }

            UpdateScanningTarget(scanResult.ScanningTargetErrors, targetId);


        }

        /// <summary>
        /// Method updates the scanningtarget directly through an inistalized context. This so that it can both write the lastscanned and the last
        /// errors in a single database transaction.
        /// </summary>
        /// <param name="errors">Error messages from the scan</param>
        /// <param name="targetId">The id of the scanningtarget (as used by the target service)</param>
        public void UpdateScanningTarget(List<string> errors, int targetId)
        {
            // Because this context is created here, the target update is not part of any work
            // pending on a context the caller holds.
            using (var context = _dbContextFactory.Create(79, nameof(UpdateScanningTarget), Constants.ConnStr))
            {
                var target = _office365ScanningTargetRepository.GetByTargetId(targetId, context);
                // An unknown targetId is ignored: nothing is written and no error is raised.
                if (target != null)
                {
                    // An empty error list yields an empty string, which clears the previous error
                    // text. Errors "a" and "b" are stored as "a", a newline, then "b".
                    target.ErrorText = string.Join(Environment.NewLine, errors);
                    // The scan time comes from the database's clock through the date-time service,
                    // not from this machine's clock.
                    target.LastScanned = _dateTimeService.GetDatabaseDateTime();
                    // Clearing ScanNow marks the requested scan as handled, in the same save as
                    // the timestamp and the errors.
                    target.ScanNow = false;
                    _office365ScanningTargetRepository.UpdateAndSave(target, context);
                }
            }
        }

        /// <summary>
        /// Replaces any stored organization that has the same TenantId by deleting it and then
        /// adding the scanned one. The stored copy is therefore exactly the latest scan rather than
        /// a merge of old and new. The delete and the add each save separately.
        /// </summary>
        private void SaveOffice365OrgAndSave(Office365Organization office365Organization, IDbContext context)
        {
            Logging.LogSection(LogSection.Office365Manager, LogLevel.Debug, "Trying to save organization.");

            var org = _office365OrganizationRepository.GetByTenantId(office365Organization.TenantId, context);
            if (org != null)
            {
                _office365OrganizationRepository.RemoveAndSave(org, context);
            }

            Logging.LogSection(LogSection.Office365Manager, LogLevel.Debug, "save organization to Database.");
            _office365OrganizationRepository.AddAndSave(office365Organization, context);
        }

        /// <summary>
        /// Uses the factory passed in as a parameter, not the one held by this manager.
        /// </summary>
        public void Interrupt(string scanServer, IDbContextFactory dbContextFactory)
        {
            Logging.LogSection(LogSection.Office365Manager, LogLevel.Debug, "Set all interrupted scans in the same context back on false");
            using (var context =
                   dbContextFactory.Create(107, nameof(Interrupt), Constants.ConnStr))
            {
                var office365Targets = _office365ScanningTargetRepository.GetByServerName(scanServer, context);
                foreach (var target in office365Targets)
                {
                    target.ScanNow = false;
                }

                // Every matching target is changed in memory first and then written with one
                // SaveChanges, so all of them are reset together. If the server has no targets,
                // nothing changes.
                context.SaveChanges();
            }
        }
    }
}
