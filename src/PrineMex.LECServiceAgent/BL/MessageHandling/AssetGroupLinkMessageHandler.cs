/*
 * Applies incoming asset-group link messages to the local database and returns the message results
 * each handler builds. Add and delete create a context over the connection passed in, change the
 * link through the repository, and save. They then record a success result, or a failure result
 * that carries the exception. Update and action only record a result and change no data. The DTO
 * is used as received, so both mapping overrides throw NotSupportedException.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class AssetGroupLinkMessageHandler : MessageHandler<AssetGroupLinkDto, AssetGroupLinkDto>
    {
        private readonly IAssetGroupRepository _repository;
        /// <summary>
        /// Type name passed as the source label to every AddMessageResult call in this handler.
        /// </summary>
        protected readonly string TypeName = typeof(AssetGroupLinkMessageHandler).Name;

        public AssetGroupLinkMessageHandler(IAssetGroupRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // A null repository fails at construction; the other dependencies are handed to the
            // base class.
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        protected override List<LecMessageResult> HandleAdd(AssetGroupLinkDto param, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();
            try
            {
                // The context is built over the connection passed in instead of opening its own.
                using (var context = DbContextFactory.Create(dbConnection, 35, nameof(IAssetGroupRepository.AddAssetGroupLink), typeof(AssetGroupLinkMessageHandler).FullName))
                {
                    // RelationId is overwritten with the value the repository returns, and that id
                    // labels the result. If AddAssetGroupLink throws, the failure result carries
                    // whatever RelationId the incoming DTO already had.
                    param.RelationId = _repository.AddAssetGroupLink(param.AssetGroupId, param.AssetId, context);
                    // The success result is added after SaveChanges. If saving throws, only the
                    // failure result is in the list.
                    context.SaveChanges();
                    AddMessageResult(OnPremToLecMessageAction.AddAssetGroupLink, param.CloudId, param.RelationId.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the repository or from SaveChanges, becomes a failure result
                // instead of propagating, so the method still returns its list.
                AddMessageResult(OnPremToLecMessageAction.AddAssetGroupLink, param.CloudId, param.RelationId.ToString(), messageResults, TypeName, false, ex);
            }
            return messageResults;
        }

        protected override List<LecMessageResult> HandleUpdate(AssetGroupLinkDto param, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();
            // Updates are not applied. The result is keyed by OnPremId, not by RelationId as in
            // add and delete.
            AddMessageResult(OnPremToLecMessageAction.UpdateAssetGroupLink, param.CloudId, param.OnPremId.ToString(), messageResults, TypeName);
            return messageResults;
        }

        protected override List<LecMessageResult> HandleDelete(AssetGroupLinkDto param, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();
            try
            {
                using (var context = DbContextFactory.Create(dbConnection, 63, nameof(IAssetGroupRepository.DeleteAssetGroupLink), typeof(AssetGroupLinkMessageHandler).FullName))
                {
                    // The link to delete is found by group id and asset id. RelationId is used
                    // only to label the result.
                    _repository.DeleteAssetGroupLink(param.AssetGroupId, param.AssetId, context);
                    context.SaveChanges();
                    AddMessageResult(OnPremToLecMessageAction.DeleteAssetGroupLink, param.CloudId, param.RelationId.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception ex)
            {
                AddMessageResult(OnPremToLecMessageAction.DeleteAssetGroupLink, param.CloudId, param.RelationId.ToString(), messageResults, TypeName, false, ex);
            }
            return messageResults;
        }

        protected override List<LecMessageResult> HandleAction(AssetGroupLinkDto param, IDbConnection dbConnection, string action)
        {
            var messageResults = new List<LecMessageResult>();
            // Actions are likewise only acknowledged with a result keyed by OnPremId.
            AddMessageResult(OnPremToLecMessageAction.ExecuteAssetGroupLink, param.CloudId, param.OnPremId.ToString(), messageResults, TypeName);
            return messageResults;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Not required
        }

        protected override List<AssetGroupLinkDto> MapToDomainObject(AssetGroupLinkDto dtoObject, IDbContext context,
            bool updateWithDeleteExistingMappings = false)
        {
            // Any call to either mapping overload fails, because this handler works directly with
            // the AssetGroupLinkDto it receives.
            throw new NotSupportedException();
        }

        protected override AssetGroupLinkDto MapToDomainObject(AssetGroupLinkDto dtoObject)
        {
            throw new NotSupportedException();
        }
    }
}
