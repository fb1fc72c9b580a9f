/*
 * Applies Windows event exclusion messages to the local database by mapping each
 * WindowsEventExclusionDto to a WindowsEventExclusion and handing it to the Windows event
 * exclusion repository. Add, update and delete each open a context on the given connection, save
 * the change, mark the event exclusion cache item as changed, and then record a success result. An
 * exception from the save or the cache update is caught and turned into a failure result, so these
 * methods return normally. Custom actions are rejected with a failure result and touch no data.
 * Each call builds and returns its own result list.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using PrineMex.Domain.Lec.Enums;
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using System.Data;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions
{
    public partial class WindowsEventExclusionMessageHandler : MessageHandler<WindowsEventExclusion, WindowsEventExclusionDto>
    {
        /// <summary>
        /// Repository that adds, updates and removes event exclusions and saves them; null is
        /// rejected in the constructor.
        /// </summary>
        private readonly IWindowsEventExclusionRepository _windowsEventExclusionRepository;

        /// <summary>
        /// This handler's class name, included in every result it records.
        /// </summary>
        protected readonly string TypeName = typeof(WindowsEventExclusionMessageHandler).Name;

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowsEventExclusionMessageHandler(
            IDbContextFactory dbContextFactory,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            IWindowsEventExclusionRepository windowsEventExclusionRepository,
            ISystemUpdateRepository systemUpdateRepository,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory
            )
            : base(
                dbContextFactory,
                systemUpdateRepository,
                assetJournalRepository,
                dateTimeService,
                cloudConfigurationRepository,
                jobExecutorFactory
                )
        {
            // A missing repository is reported at construction instead of on the first message.
            _windowsEventExclusionRepository = windowsEventExclusionRepository ?? throw new ArgumentNullException(nameof(windowsEventExclusionRepository));
        }

        protected override List<LecMessageResult> HandleAdd(WindowsEventExclusionDto windowsEventExclusionDto, IDbConnection dbConnection)
        {
            // Mapping runs before the try block, so a mapping exception goes to the caller
            // unrecorded; the catch block depends on this object for CloudId and Id.
            WindowsEventExclusion windowsEventExclusion = MapToDomainObject(windowsEventExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                // The context uses the connection passed by the caller and is disposed when the
                // block exits, including on an exception.
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    _windowsEventExclusionRepository.AddAndSave(windowsEventExclusion, context);
                    // The cache is marked after the save within the same try; if this call throws,
                    // the saved change remains but a failure result is recorded.
                    InvalidateCache(context);

                    // Success is recorded only when the save and the cache update have both
                    // finished, identified by CloudId and Id as a string.
                    SaveMessageResult(OnPremToLecMessageAction.Add, windowsEventExclusion.CloudId, windowsEventExclusion.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                // The failure result includes the exception and the same identifiers as the
                // success result.
                SaveMessageResult(OnPremToLecMessageAction.Add, windowsEventExclusion.CloudId, windowsEventExclusion.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleUpdate(WindowsEventExclusionDto windowsEventExclusionDto, IDbConnection dbConnection)
        {
            WindowsEventExclusion windowsEventExclusion = MapToDomainObject(windowsEventExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    // Follows the same order as HandleAdd, with the repository updating the
                    // existing row.
                    _windowsEventExclusionRepository.UpdateAndSave(windowsEventExclusion, context);
                    InvalidateCache(context);

                    SaveMessageResult(OnPremToLecMessageAction.Update, windowsEventExclusion.CloudId, windowsEventExclusion.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                SaveMessageResult(OnPremToLecMessageAction.Update, windowsEventExclusion.CloudId, windowsEventExclusion.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleDelete(WindowsEventExclusionDto windowsEventExclusionDto, IDbConnection dbConnection)
        {
            WindowsEventExclusion windowsEventExclusion = MapToDomainObject(windowsEventExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    // The repository removes the row matching the mapped object, and the cache is
                    // marked afterwards.
                    _windowsEventExclusionRepository.RemoveAndSave(windowsEventExclusion, context);
                    InvalidateCache(context);

                    SaveMessageResult(OnPremToLecMessageAction.Delete, windowsEventExclusion.CloudId, windowsEventExclusion.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                SaveMessageResult(OnPremToLecMessageAction.Delete, windowsEventExclusion.CloudId, windowsEventExclusion.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleAction(WindowsEventExclusionDto windowsEventExclusionDto, IDbConnection dbConnection, string action)
        {
            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            // The action argument is ignored; every custom action gets a NotImplementedAction
            // failure identified by the DTO's CloudId and Id, and nothing is saved.
            SaveMessageResult(OnPremToLecMessageAction.NotImplementedAction, windowsEventExclusionDto.CloudId, windowsEventExclusionDto.Id.ToString(),
                messageResults, TypeName, false);

            return messageResults;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the EventExclusion system-update item only, leaving other exclusion cache
            // items untouched.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { SystemUpdate.EventExclusion });
        }

        protected override WindowsEventExclusion MapToDomainObject(WindowsEventExclusionDto dtoObject)
        {
            // Copies five fields; unlike the other exclusion mappings no AssetExclusionReasonId is
            // set, so that member, like any other unlisted one, keeps its default.
            return new WindowsEventExclusion()
            {
                Id = dtoObject.Id,
                EventName = dtoObject.EventName,
                EventCode = dtoObject.EventCode,
                Comment = dtoObject.Comment,
                CloudId = dtoObject.CloudId
            };
        }
    }
}
