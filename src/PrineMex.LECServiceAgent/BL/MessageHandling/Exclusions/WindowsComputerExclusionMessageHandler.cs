/*
 * Applies Windows computer exclusion messages to the local database by mapping each
 * WindowsComputerExclusionDto to a WindowsComputerExclusion and sending it through the Windows
 * computer exclusion repository. For add, update and delete, the handler opens a context on the
 * supplied connection, saves the change, marks the Windows computer exclusion cache item as
 * changed, and then records a success result, in that order. If the save or the cache update
 * throws, the exception is caught and recorded as a failure result, so the method still returns
 * normally. Custom actions are not supported and always get a failure result. Each call returns a
 * new list holding only the results it recorded.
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
    public partial class WindowsComputerExclusionMessageHandler : MessageHandler<WindowsComputerExclusion, WindowsComputerExclusionDto>
    {
        /// <summary>
        /// Performs the add, update and remove for this exclusion type; the constructor ensures it
        /// is not null.
        /// </summary>
        private readonly IWindowsComputerExclusionRepository _windowsComputerExclusionRepository;

        /// <summary>
        /// Name of this handler class, sent with every result it records.
        /// </summary>
        protected readonly string TypeName = typeof(WindowsComputerExclusionMessageHandler).Name;

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowsComputerExclusionMessageHandler(
            IDbContextFactory dbContextFactory,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            IWindowsComputerExclusionRepository windowsComputerExclusionRepository,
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
            // A missing repository is reported when the handler is built rather than when the
            // first message arrives.
            _windowsComputerExclusionRepository = windowsComputerExclusionRepository ?? throw new ArgumentNullException(nameof(windowsComputerExclusionRepository));
        }

        protected override List<LecMessageResult> HandleAdd(WindowsComputerExclusionDto windowsComputerExclusionDto, IDbConnection dbConnection)
        {
            // Mapped outside the try block: a mapping exception propagates to the caller with no
            // result recorded, and the mapped object supplies the CloudId and Id that the catch
            // block reports.
            WindowsComputerExclusion windowsComputerExclusion = MapToDomainObject(windowsComputerExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                // The context is built on the caller's connection and disposed at the end of the
                // block, even on an exception.
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    _windowsComputerExclusionRepository.AddAndSave(windowsComputerExclusion, context);
                    // Runs after the save and inside the same try; if only this step throws, the
                    // change is already saved but a failure result is recorded.
                    InvalidateCache(context);

                    // Recorded only once the save and the cache update have both finished; Id is
                    // converted to a string as the identifier.
                    SaveMessageResult(OnPremToLecMessageAction.Add, windowsComputerExclusion.CloudId, windowsComputerExclusion.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                // Failure result with the caught exception attached, using the same identifiers as
                // the success result.
                SaveMessageResult(OnPremToLecMessageAction.Add, windowsComputerExclusion.CloudId, windowsComputerExclusion.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleUpdate(WindowsComputerExclusionDto windowsComputerExclusionDto, IDbConnection dbConnection)
        {
            WindowsComputerExclusion windowsComputerExclusion = MapToDomainObject(windowsComputerExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    // Same sequence as HandleAdd, with the repository performing an update instead
                    // of an insert.
                    _windowsComputerExclusionRepository.UpdateAndSave(windowsComputerExclusion, context);
                    InvalidateCache(context);

                    SaveMessageResult(OnPremToLecMessageAction.Update, windowsComputerExclusion.CloudId, windowsComputerExclusion.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                SaveMessageResult(OnPremToLecMessageAction.Update, windowsComputerExclusion.CloudId, windowsComputerExclusion.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleDelete(WindowsComputerExclusionDto windowsComputerExclusionDto, IDbConnection dbConnection)
        {
            WindowsComputerExclusion windowsComputerExclusion = MapToDomainObject(windowsComputerExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    // Removal uses the mapped object built from the DTO, then the cache item is
                    // marked as changed.
                    _windowsComputerExclusionRepository.RemoveAndSave(windowsComputerExclusion, context);
                    InvalidateCache(context);

                    SaveMessageResult(OnPremToLecMessageAction.Delete, windowsComputerExclusion.CloudId, windowsComputerExclusion.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                SaveMessageResult(OnPremToLecMessageAction.Delete, windowsComputerExclusion.CloudId, windowsComputerExclusion.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleAction(WindowsComputerExclusionDto windowsComputerExclusionDto, IDbConnection dbConnection, string action)
        {
            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            // The action string is not examined, so any custom action produces a
            // NotImplementedAction failure identified by the DTO's CloudId and Id, and the
            // database is left unchanged.
            SaveMessageResult(OnPremToLecMessageAction.NotImplementedAction, windowsComputerExclusionDto.CloudId, windowsComputerExclusionDto.Id.ToString(),
                messageResults, TypeName, false);

            return messageResults;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Only the WindowsComputerExclusion system-update item is marked, so other exclusion
            // caches are unaffected.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { SystemUpdate.WindowsComputerExclusion });
        }

        protected override WindowsComputerExclusion MapToDomainObject(WindowsComputerExclusionDto dtoObject)
        {
            // Copies six fields from the DTO; any other WindowsComputerExclusion members keep
            // their default values.
            return new WindowsComputerExclusion()
            {
                Id = dtoObject.Id,
                Comment = dtoObject.Comment,
                CloudId = dtoObject.CloudId,
                AssetExclusionReasonId = dtoObject.AssetExclusionReasonId,
                AssetName = dtoObject.AssetName,
                ServerName = dtoObject.ServerName
            };
        }
    }
}
