namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    using Interfaces.IBL.Factories;
    using Interfaces.IBL.MessageHandling;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Lec.Enums;
    using PrineMex.Domain.ScanningTargets;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.ScanningTargets;
    using EntityFramework.Toolkit;
    using PrineMex.IDL.Toolkit;
    using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
    using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using PrineMex.Utilities;

    /// <inheritdoc />
    public class SccmScanningTargetMessageHandler : ScanningTargetMessageHandler<SccmScanningTarget, SccmScanningTargetDto>
    {
        /// <summary>
        /// Sccm targets keep their schedule in its own table, so update and delete must also
        /// maintain the schedule row.
        /// </summary>
        private readonly IScanScheduleRepository scanScheduleRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="SccmScanningTargetMessageHandler"/> class.
        /// </summary>
        /// <param name="repository">The <see cref="ISccmScanningTargetRepository"/> for the class.</param>
        /// <param name="dbContextFactory">The <see cref="IDbContextFactory"/> needed for repository actions.</param>
        /// <param name="systemUpdateRepository">The <see cref="ISystemUpdateRepository"/> for cache updates.</param>
        /// <param name="assetJournalRepository">The <see cref="IAssetJournalRepository"/> for recording cloud interactions</param>
        /// <param name="scanScheduleRepository">The <see cref="IScanScheduleRepository"/> for updating scanSchedules.</param>
        /// <param name="dateTimeService">The <see cref="IDateTimeService"/>.</param>
        /// <param name="cloudConfigurationRepository">The <see cref="ICloudConfigurationRepository"/>.</param>
        /// <param name="jobExecutorFactory">The <see cref="IRoundTripJobExecutorFactory"/> that provides access to job executors.</param>
        public SccmScanningTargetMessageHandler(ISccmScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IScanScheduleRepository scanScheduleRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Checked in the constructor so a missing repository fails at construction, not during
            // a later update or delete.
            this.scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        }

        /// <inheritdoc />
        protected override void InvalidateCache(IDbContext context)
        {
            // Refreshes only the Sccm settings cache item; each subclass names its own item.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.SccmScanningTargetSettings);
        }

        /// <inheritdoc />
        protected override SccmScanningTarget MapToDomainObject(SccmScanningTargetDto dtoObject)
        {
            // Copies ScheduleId and LastUpdate, which the other handlers do not map, so the saved
            // row keeps its link to its schedule.
            var domainObject = new SccmScanningTarget
            {
                CloudId = dtoObject.CloudId,
                Description = dtoObject.Description,
                Enabled = dtoObject.Enabled,
                ErrorText = dtoObject.ErrorText,
                Id = dtoObject.ScanningTargetId,
                LastScanned = dtoObject.LastScanned,
                ServerName = dtoObject.ServerName,
                ScanNow = dtoObject.ScanNow,
                ScanSchedule = dtoObject.ScanSchedule,
                ScheduleId = dtoObject.ScheduleId,
                Name = dtoObject.Name,
                LastUpdate = dtoObject.LastUpdate
            };

            // The scan schedule is carried over by reference and is saved separately in
            // HandleUpdate.
            return domainObject;
        }

        /// <summary>
        /// Handles the update portion of the add/update operation.
        /// </summary>
        /// <param name="param">The dto parameter to update the object with.</param>
        /// <param name="dbConnection">The database connection used to fetch the <see cref="IDbContext"/> needed for database updates</param>
        /// <returns>A list of acknowledgements with the acknowledgements and errors needed for a roundtrip to the cloud</returns>
        protected override List<LecMessageResult> HandleUpdate(SccmScanningTargetDto param, IDbConnection dbConnection)
        {
            // If the schedule save fails, this handler answers with a failure and
            // base.HandleUpdate is never reached.
            var ackList = new List<LecMessageResult>();

            try
            {
                // A ScheduleId of 0 means the cloud did not send one, so it is taken from the
                // stored target; FindScheduleId throws if none is found.
                if (param.ScheduleId == 0)
                {
                    // If not provided, find and update the schedule for the item.
                    var id = FindScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);

                    // Put on the DTO so the later mapping writes the target with its existing
                    // schedule link instead of 0.
                    param.ScheduleId = id;

                    // Make sure the ingested schedule contains the correct ID.
                    param.ScanSchedule.Id = id;
                }

                // Fetch the database context and update the scansSchedule in the database first
                using (var dbContext = DbContextFactory.Create(dbConnection))
                {
                    // Update this scanSchedule
                    scanScheduleRepository.UpdateAndSave(param.ScanSchedule, dbContext);
                }

                // let the core behavior handle the rest
                return base.HandleUpdate(param, dbConnection);
            }
            catch (Exception ex)
            {
                // Reports OnPremId here, whereas the base handlers report ScanningTargetId; a null
                // OnPremId gives a null id in the acknowledgement.
                UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.UpdateLocalScanningTargetSettings, param.CloudId, param.OnPremId?.ToString(), ackList, TypeName, false, ex);
            }

            return ackList;
        }

        /// <summary>
        /// Handles the delete portion of the add/update operation.
        /// </summary>
        /// <param name="param">The dto parameter to update the object with.</param>
        /// <param name="dbConnection">The database connection used to fetch the <see cref="IDbContext" /> needed for database updates</param>
        /// <returns>A list of acknowledgements with the acknowledgements and errors needed for a roundtrip to the cloud</returns>
        protected override List<LecMessageResult> HandleDelete(SccmScanningTargetDto param, IDbConnection dbConnection)
        {
            // Reassigned from the base result below, so on success the base acknowledgement is
            // what gets returned.
            var ackList = new List<LecMessageResult>();

            try
            {
                // The schedule id must be resolved before the target is deleted, because
                // afterwards the lookup by target could no longer find it.
                var schedId = param.ScheduleId;

                // Throws when the target is not found, so nothing is deleted and a failure
                // acknowledgement is returned.
                if (schedId == 0)
                {
                    // If not provided, find the schedule for the item before deleting it.
                    schedId = FindScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);
                }

                // Delete the item.
                ackList = base.HandleDelete(param, dbConnection);

                // The base catches its own exceptions and returns a fail acknowledgement rather than
                // throwing, so the schedule is only removed once no target still links to it.
                using (var dbContext = DbContextFactory.Create(dbConnection))
                {
                    if (!Repository.GetAllAsNoTracking(dbContext).Any(x => x.ScheduleId == schedId))
                    {
                        // Delete the scan schedule
                        scanScheduleRepository.RemoveBy(x => x.Id == schedId, dbContext);
                    }
                }

                // When removing the schedule throws, the list already holds the base
                // acknowledgement and the catch adds a failure next to it, so there are two
                // entries.
                return ackList;
            }
            catch (Exception ex)
            {
                // Inform the LEC that the delete action was not completed as requested
                UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.DeleteLocalScanningTargetSettings, param.CloudId, param.OnPremId?.ToString(), ackList, TypeName, false, ex);
            }

            // Reached only after an exception.
            return ackList;
        }

        /// <summary>
        /// Finds the schedule identifier.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="localId">The optional local identifier</param>
        /// <param name="cloudId">The optional cloud identifier</param>
        /// <returns>The found schedule identifier</returns>
        /// <exception cref="System.Exception">Could not find the scanning target with cloudId</exception>
        private int FindScheduleId(IDbConnection dbConnection, int localId, string cloudId)
        {
            // A ScheduleId of 0 is treated as not found for either lookup path.
            int id;

            using (var dbContext = DbContextFactory.Create(dbConnection))
            {
                // A non-zero local id wins; otherwise the first untracked row with a matching
                // CloudId is used, and a missing row yields 0.
                id = localId != 0 ? Repository.FindById(localId, dbContext)?.ScheduleId ?? 0 : Repository.GetAllAsNoTracking(dbContext).FirstOrDefault(x => x.CloudId == cloudId)?.ScheduleId ?? 0;
            }

            // A stored target whose ScheduleId is 0 raises this same error even though the target
            // exists.
            if (id == 0)
            {
                // The message names whichever identifier was used for the lookup.
                var errorMessageFragment = localId != 0 ? $"ScanningTargetId: `{localId}`" : $"cloudId: `{cloudId}";
                // This generic Exception is caught by the calling handler and turned into a
                // failure acknowledgement.
                throw new Exception($"Could not find the scanning target with " + $"type `{TypeName}` and " + errorMessageFragment);
            }

            return id;
        }
    }
}
