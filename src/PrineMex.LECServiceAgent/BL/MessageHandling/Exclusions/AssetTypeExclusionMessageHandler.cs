/*
 * Applies asset-type exclusion messages to the local database and returns a list of
 * LecMessageResult for the caller. Add and update first expand the DTO through MapToDomainObject
 * into one AssetTypeExclude per server name. Each item is then saved in its own database context,
 * so a failing item yields a failure result while the rest still go through. Delete works on the
 * DTO's Id directly and builds one result. After each write the AssetTypeExclude system-update
 * cache item is marked through InvalidateCache, and any custom action is answered with an
 * InvalidAction failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using PrineMex.Domain.AssetExclusion;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions
{
    public partial class AssetTypeExclusionMessageHandler : MessageHandler<AssetTypeExclude, AssetTypeExclusionDto>
    {
        /// <summary>
        /// Repository that add, update and delete write AssetTypeExclude rows through; the
        /// constructor rejects null for it.
        /// </summary>
        private readonly IAssetTypeExcludeRepository _assetTypeExclusionRepository;
        /// <summary>
        /// Class name handed to BuildResult with every result this handler builds.
        /// </summary>
        protected readonly string TypeName = typeof(AssetTypeExclusionMessageHandler).Name;

        public AssetTypeExclusionMessageHandler(IDbContextFactory dbContextFactory, IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService, IAssetTypeExcludeRepository assetTypeExclusionRepository,
            ISystemUpdateRepository systemUpdateRepository, ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
        : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository,
            jobExecutorFactory)
        {
            _assetTypeExclusionRepository = assetTypeExclusionRepository ?? throw new ArgumentNullException(nameof(assetTypeExclusionRepository));
        }

        /// <summary>
        /// Each mapped item gets its own context on the shared connection, and any exception from
        /// saving or from the cache update is caught per item so the loop moves on. If ServerNames
        /// is null the mapped list is empty and an empty result list comes back.
        /// </summary>
        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleAdd(AssetTypeExclusionDto assetTypeExclusion, IDbConnection dbConnection)
        {
            var assetTypeExclusions = MapToDomainObject(assetTypeExclusion, null);
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();

            foreach (var exclusion in assetTypeExclusions)
            {
                try
                {
                    using (var dbContext = DbContextFactory.Create(dbConnection, (int)RTContextToken.AssetTypeExclusion, nameof(HandleAdd), nameof(AssetTypeExclusionMessageHandler)))
                    {
                        _assetTypeExclusionRepository.AddAndSave(exclusion, dbContext);

                        // Marks the AssetTypeExclude cache item as changed; InvalidateCache on the
                        // next line makes the same call on the same context.
                        SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.AssetTypeExclude);
                        InvalidateCache(dbContext);
                    }

                    // Built after the context is disposed; the entity's CloudId goes in as the
                    // on-prem id and its Id as the cloud id, the same pairing the failure branch
                    // uses.
                    var action = OnPremToLecMessageAction.AddAssetTypeExclusion;
                    var onPremId = exclusion.CloudId;
                    var cloudId = exclusion.Id.ToString();
                    BuildResult(action, onPremId, cloudId, results, TypeName, isSuccessFul: true);
                }
                catch (Exception ex)
                {
                    var action = OnPremToLecMessageAction.AddAssetTypeExclusion;
                    var onPremId = exclusion.CloudId;
                    var cloudId = exclusion.Id.ToString();
                    BuildResult(action, onPremId, cloudId, results, TypeName, isSuccessFul: false, exception: ex);
                }
            }

            return results;
        }

        /// <summary>
        /// Same per-item pattern as HandleAdd, but with UpdateAndSave and its own context token.
        /// Here the success result is built while the context is still open, and only
        /// InvalidateCache marks the cache item.
        /// </summary>
        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleUpdate(AssetTypeExclusionDto assetTypeExclusion, IDbConnection dbConnection)
        {
            var assetTypeExclusions = MapToDomainObject(assetTypeExclusion, null);
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();

            foreach (var exclusion in assetTypeExclusions)
            {
                try
                {
                    using (var dbContext = DbContextFactory.Create(dbConnection, (int)RTContextToken.AssetTypeUpdateExclusion, nameof(HandleUpdate), nameof(AssetTypeExclusionMessageHandler)))
                    {
                        _assetTypeExclusionRepository.UpdateAndSave(exclusion, dbContext);
                        InvalidateCache(dbContext);

                        var action = OnPremToLecMessageAction.UpdateAssetTypeExclusion;
                        var onPremId = exclusion.CloudId;
                        var cloudId = exclusion.Id.ToString();
                        BuildResult(action, onPremId, cloudId, results, TypeName, isSuccessFul: true);
                    }
                }
                catch (Exception ex)
                {
                    var action = OnPremToLecMessageAction.UpdateAssetTypeExclusion;
                    var onPremId = exclusion.CloudId;
                    var cloudId = exclusion.Id.ToString();
                    BuildResult(action, onPremId, cloudId, results, TypeName, isSuccessFul: false, exception: ex);
                }
            }

            return results;
        }

        /// <summary>
        /// Deletes by the DTO's own Id rather than mapping server names, so one message targets one
        /// row and its result. The failure branch reports the same CloudId and Id with the caught
        /// exception attached.
        /// </summary>
        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleDelete(AssetTypeExclusionDto assetTypeExclusion, IDbConnection dbConnection)
        {
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();
            try
            {
                using (var dbContext = DbContextFactory.Create(dbConnection, (int)RTContextToken.AssetTypeDeleteExclusion,
                    nameof(HandleDelete), nameof(AssetTypeExclusionMessageHandler)))
                {
                    _assetTypeExclusionRepository.RemoveBy(a => a.Id == assetTypeExclusion.Id, dbContext);

                    InvalidateCache(dbContext);

                    BuildResult(
                        OnPremToLecMessageAction.DeleteAssetTypeExclusion,
                        assetTypeExclusion.CloudId,
                        assetTypeExclusion.Id.ToString(),
                        results, TypeName, isSuccessFul: true);
                }
            }
            catch (Exception exc)
            {
                BuildResult(
                   OnPremToLecMessageAction.DeleteAssetTypeExclusion,
                   assetTypeExclusion.CloudId,
                   assetTypeExclusion.Id.ToString(),
                   results,
                   TypeName,
                   isSuccessFul: false,
                   exc
       );
            }

            return results;
        }

        /// <summary>
        /// Whatever the action string, this always returns one InvalidAction failure, built from
        /// CloudId and OnPremId rather than Id, and opens no context.
        /// </summary>
        protected override List<Interfaces.IBL.MessageHandling.LecMessageResult> HandleAction(AssetTypeExclusionDto param, IDbConnection dbConnection, string action)
        {
            var results = new List<Interfaces.IBL.MessageHandling.LecMessageResult>();
            BuildResult(OnPremToLecMessageAction.InvalidAction, param.CloudId, param.OnPremId.ToString(), results, TypeName, isSuccessFul: false);

            return results;
        }

        /// <summary>
        /// Marks only the AssetTypeExclude cache item on the given context; add, update and delete
        /// all call it after their write.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AssetTypeExclude);
        }

        /// <summary>
        /// Expands one DTO into one AssetTypeExclude per server name, all sharing the DTO's
        /// AssetTypeId. For example, ServerNames "srv1" and "srv2" with AssetTypeId 7 give two
        /// exclusions, (srv1, 7) and (srv2, 7). A null ServerNames gives an empty list rather than
        /// null, so callers can loop without a check.
        /// </summary>
        protected override List<AssetTypeExclude> MapToDomainObject(AssetTypeExclusionDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            return dtoObject.ServerNames?.Select(s => new AssetTypeExclude(s, dtoObject.AssetTypeId)).ToList() ?? new List<AssetTypeExclude>();
        }
    }
}
