/*
 * Applies add, update and delete messages for workgroup-or-domain exclusions to the database and
 * records one round-trip result per message. Each write handler maps the DTO to a domain object,
 * opens a context on the caller's connection, saves through the repository, refreshes the
 * exclusion-reason cache entry and then appends a success result. If any of those steps throws, a
 * failure result carrying the exception is appended instead. Any other action is reported as
 * wrongly formatted without touching the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.AssetExclusion;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Lec;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions
{
    public partial class WorkgroupOrDomainExclusionMessageHandler : MessageHandler<WorkgroupOrDomainExclusion, WorkgroupOrDomainExclusionDto>
    {
        #region Class members

        /// <summary>
        /// Serves all three writes; the constructor rejects null, so the handlers never need to
        /// check it.
        /// </summary>
        private readonly IWorkgroupOrDomainExclusionRepository workgroupOrDomainExclusionRepository;
        /// <summary>
        /// Passed to every SaveRoundTripData call as the label for results written by this handler.
        /// </summary>
        protected readonly string TypeName = typeof(WorkgroupOrDomainExclusionMessageHandler).Name;
        #endregion
        #region Constructor(s)

        public WorkgroupOrDomainExclusionMessageHandler(IDbContextFactory dbContextFactory,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            IWorkgroupOrDomainExclusionRepository workgroupOrDomainExclusionRepository,
            ISystemUpdateRepository systemUpdateRepository,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            this.workgroupOrDomainExclusionRepository = workgroupOrDomainExclusionRepository ?? throw new ArgumentNullException(nameof(workgroupOrDomainExclusionRepository));
        }
        #endregion

        protected override List<LecMessageResult> HandleAdd(WorkgroupOrDomainExclusionDto workgroupOrDomainExclusionDto, IDbConnection dbConnection)
        {
            // Mapping runs before the try, so an exception here is not caught and no result is
            // recorded; keeping the mapped object outside the try also lets the catch block read
            // its CloudId and Id.
            var exclusion = MapToDomainObject(workgroupOrDomainExclusionDto);
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                // The context is built on the connection supplied by the caller. The using block
                // disposes it before the catch block runs, even when a step fails.
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    workgroupOrDomainExclusionRepository.AddAndSave(exclusion, context);
                    // Runs only after the save returns, so a failed save leaves the cache
                    // untouched and goes straight to the failure result.
                    InvalidateCache(context);

                    // A success result is recorded only once both the save and the cache update
                    // have completed. The DTO's CloudId used here equals the exclusion's CloudId
                    // used in the catch block, because MapToDomainObject copies it unchanged.
                    SaveRoundTripData(OnPremToLecMessageAction.Exclusion_WorkgroupOrDomainExclusion_Add,
                                                workgroupOrDomainExclusionDto.CloudId, exclusion.Id.ToString(),
                                                lecMessageResults, TypeName, true);
                }
            }
            catch (Exception ex)
            {
                // A failure result with the success flag false and the caught exception attached,
                // so the add's outcome is still reported back rather than thrown.
                SaveRoundTripData(OnPremToLecMessageAction.Exclusion_WorkgroupOrDomainExclusion_Add, exclusion.CloudId, exclusion.Id.ToString(),
                                                    lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }

        /// <summary>
        /// Same sequence as HandleAdd: map, save, refresh cache, record result. It differs only in
        /// the repository call and the action reported.
        /// </summary>
        protected override List<LecMessageResult> HandleUpdate(WorkgroupOrDomainExclusionDto workgroupOrDomainExclusionDto, IDbConnection dbConnection)
        {
            var exclusion = MapToDomainObject(workgroupOrDomainExclusionDto);
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    workgroupOrDomainExclusionRepository.UpdateAndSave(exclusion, context);
                    InvalidateCache(context);

                    SaveRoundTripData(OnPremToLecMessageAction.Exclusion_WorkgroupOrDomainExclusion_Update,
                                            workgroupOrDomainExclusionDto.CloudId, exclusion.Id.ToString(),
                                            lecMessageResults, TypeName, true);
                }
            }
            catch (Exception ex)
            {
                SaveRoundTripData(OnPremToLecMessageAction.Exclusion_WorkgroupOrDomainExclusion_Update, exclusion.CloudId,
                                                     exclusion.Id.ToString(), lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }

        /// <summary>
        /// Same sequence again. The whole mapped object, not just its Id, is handed to
        /// RemoveAndSave.
        /// </summary>
        protected override List<LecMessageResult> HandleDelete(WorkgroupOrDomainExclusionDto workgroupOrDomainExclusionDto, IDbConnection dbConnection)
        {
            var exclusion = MapToDomainObject(workgroupOrDomainExclusionDto);
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    workgroupOrDomainExclusionRepository.RemoveAndSave(exclusion, context);
                    InvalidateCache(context);

                    SaveRoundTripData(OnPremToLecMessageAction.Exclusion_WorkgroupOrDomainExclusion_Delete,
                                                    workgroupOrDomainExclusionDto.CloudId, exclusion.Id.ToString(),
                                                    lecMessageResults, TypeName, true);
                }
            }
            catch (Exception ex)
            {
                SaveRoundTripData(OnPremToLecMessageAction.Exclusion_WorkgroupOrDomainExclusion_Delete, exclusion.CloudId,
                                                     exclusion.Id.ToString(), lecMessageResults, TypeName, false, ex);
            }
            return lecMessageResults;
        }

        /// <summary>
        /// The action string is ignored. Every call records Error_Message_WronglyFormatted as
        /// unsuccessful, with no exception, and does no database work. The Id comes straight from
        /// the DTO because no mapping is done here.
        /// </summary>
        protected override List<LecMessageResult> HandleAction(WorkgroupOrDomainExclusionDto workgroupOrDomainExclusionDto, IDbConnection dbConnection, string action)
        {
            var lecMessageResults = new List<LecMessageResult>();
            SaveRoundTripData(OnPremToLecMessageAction.Error_Message_WronglyFormatted,
                                                    workgroupOrDomainExclusionDto.CloudId, workgroupOrDomainExclusionDto.Id.ToString(),
                                                    lecMessageResults, TypeName, false);
            return lecMessageResults;
        }

        /// <summary>
        /// Updates the AssetExclusionReasons cache item through the same context as the write,
        /// inside each handler's using block.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AssetExclusionReasons);
        }

        /// <summary>
        /// Copies six fields one-to-one with no validation, so null or empty strings such as
        /// DomainName or ServerName reach the repository as they are.
        /// </summary>
        protected override WorkgroupOrDomainExclusion MapToDomainObject(WorkgroupOrDomainExclusionDto dtoObject)
        {
            var roundTripMessage = new WorkgroupOrDomainExclusion
            {
                AssetExclusionReasonId = dtoObject.AssetExclusionReasonId,
                CloudId = dtoObject.CloudId,
                Comment = dtoObject.Comment,
                DomainName = dtoObject.DomainName,
                Id = dtoObject.Id,
                ServerName = dtoObject.ServerName
            };
            return roundTripMessage;
        }
    }
}
