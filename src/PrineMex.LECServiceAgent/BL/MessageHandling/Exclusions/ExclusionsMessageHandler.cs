/*
 * Handles generic exclusion messages, of which only deletes change the database. Add and update
 * are answered with a failure result without any database work, and any custom action with an
 * InvalidAction failure. A delete opens one context and uses the DTO's ExclusionType to choose
 * among five repositories. It removes the row whose Id equals the DTO's OnPremId, marks the
 * matching system-update cache item, then saves once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using PrineMex.Domain.AssetExclusion;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions
{
    public partial class ExclusionsMessageHandler : MessageHandler<ExclusionDto, ExclusionDto>
    {
        /// <summary>
        /// One repository per exclusion kind; only HandleDelete uses them, picking one by
        /// ExclusionType.
        /// </summary>
        private readonly IAssetTypeExcludeRepository _assetTypeExcludeRepository;
        private readonly IIpExclusionRepository _ipExclusionRepository;
        private readonly IWindowsComputerExclusionRepository _windowsComputerExclusionRepository;
        private readonly IWindowsEventExclusionRepository _windowsEventExclusionRepository;
        private readonly IWorkgroupOrDomainExclusionRepository _workgroupOrDomainExclusionRepository;
        /// <summary>
        /// Class name handed to BuildResult with every result this handler builds.
        /// </summary>
        protected readonly string TypeName = typeof(ExclusionsMessageHandler).Name;
        public ExclusionsMessageHandler(IDbContextFactory dbContextFactory, IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService, IAssetTypeExcludeRepository assetTypeExclusionRepository,
            IIpExclusionRepository ipExclusionRepository, IWindowsComputerExclusionRepository windowsComputerExclusionRepository,
            IWindowsEventExclusionRepository windowsEventExclusionRepository,
            IWorkgroupOrDomainExclusionRepository workgroupOrDomainExclusionRepository, ISystemUpdateRepository systemUpdateRepository,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) : base(dbContextFactory,
            systemUpdateRepository, assetJournalRepository, dateTimeService,
            cloudConfigurationRepository, jobExecutorFactory)
        {
            // Each repository is required; a null one throws ArgumentNullException naming that
            // parameter.
            _assetTypeExcludeRepository = assetTypeExclusionRepository ?? throw new ArgumentNullException(nameof(assetTypeExclusionRepository));
            _ipExclusionRepository = ipExclusionRepository ?? throw new ArgumentNullException(nameof(ipExclusionRepository));
            _windowsComputerExclusionRepository = windowsComputerExclusionRepository ?? throw new ArgumentNullException(nameof(windowsComputerExclusionRepository));
            _windowsEventExclusionRepository = windowsEventExclusionRepository ?? throw new ArgumentNullException(nameof(windowsEventExclusionRepository));
            _workgroupOrDomainExclusionRepository = workgroupOrDomainExclusionRepository ?? throw new ArgumentNullException(nameof(workgroupOrDomainExclusionRepository));
        }

        /// <summary>
        /// Adding through this handler is not supported: it always returns one AddException failure
        /// with the DTO's CloudId and OnPremId and no exception attached.
        /// </summary>
        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleAdd(ExclusionDto exclusion, IDbConnection dbConnection)
        {
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();
            var action = OnPremToLecMessageAction.AddException;
            BuildResult(action, exclusion.CloudId, exclusion.OnPremId.ToString(), results, TypeName, false);

            return results;
        }

        /// <summary>
        /// Likewise, update always returns one UpdateException failure without touching the
        /// database.
        /// </summary>
        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleUpdate(ExclusionDto exclusion, IDbConnection dbConnection)
        {
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();
            var action = OnPremToLecMessageAction.UpdateException;
            BuildResult(action, exclusion.CloudId, exclusion.OnPremId.ToString(), results, TypeName, false);

            return results;
        }

        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleDelete(ExclusionDto exclusion, IDbConnection dbConnection)
        {
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();
            try
            {
                // All work for the delete goes through this one context, which the SaveChanges
                // call after the switch then commits.
                using (var dbContext = DbContextFactory.Create(dbConnection, (int)RTContextToken.DeleteException, nameof(HandleDelete), nameof(ExclusionsMessageHandler)))
                {
                    // Every case matches the row's Id against the DTO's OnPremId, not its CloudId,
                    // and marks the cache item for that kind only. An ExclusionType with no case
                    // removes nothing, yet SaveChanges still runs and a success result is still
                    // returned.
                    switch (exclusion.ExclusionType)
                    {
                        case ExclusionType.AssetType:
                            _assetTypeExcludeRepository.RemoveBy(s => s.Id == exclusion.OnPremId, dbContext);
                            SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.AssetTypeExclude);
                            break;

                        case ExclusionType.Ip:
                            _ipExclusionRepository.RemoveBy(s => s.Id == exclusion.OnPremId, dbContext);
                            SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.IpExclude);
                            break;

                        case ExclusionType.WindowsComputer:
                            _windowsComputerExclusionRepository.RemoveBy(s => s.Id == exclusion.OnPremId, dbContext);
                            SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.WindowsComputerExclude);
                            break;

                        case ExclusionType.WindowsEvent:
                            _windowsEventExclusionRepository.RemoveBy(s => s.Id == exclusion.OnPremId, dbContext);
                            SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.WindowsEventExclude);
                            break;

                        case ExclusionType.WorkgroupOrDomain:
                            _workgroupOrDomainExclusionRepository.RemoveBy(s => s.Id == exclusion.OnPremId, dbContext);
                            SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.WorkgroupExclude);
                            break;
                    }
                    // Runs after the switch whatever the kind, so each kind's removal and cache
                    // marking are saved in one call.
                    dbContext.SaveChanges();

                    BuildResult(OnPremToLecMessageAction.DeleteException, exclusion.CloudId, exclusion.OnPremId.ToString(), results, TypeName, isSuccessFul: true);
                }
            }
            catch (Exception exc)
            {
                // Any exception from the removal, the cache marking or the save becomes a failure
                // result carrying the exception, and is not rethrown.
                BuildResult(
                    OnPremToLecMessageAction.DeleteException,
                    exclusion.CloudId,
                    exclusion.OnPremId.ToString(),
                    results, TypeName, isSuccessFul: false, exc);
            }
            return results;
        }

        /// <summary>
        /// Custom actions are not supported; one InvalidAction failure is returned regardless of
        /// the action string.
        /// </summary>
        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleAction(ExclusionDto param, IDbConnection dbConnection, string action)
        {
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();
            BuildResult(OnPremToLecMessageAction.InvalidAction, param.CloudId, param.OnPremId.ToString(), results, TypeName, isSuccessFul: false);

            return results;
        }

        /// <summary>
        /// Does nothing; cache items are marked inside HandleDelete, case by case, since the item
        /// to mark depends on the exclusion kind.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
        }
    }
}
