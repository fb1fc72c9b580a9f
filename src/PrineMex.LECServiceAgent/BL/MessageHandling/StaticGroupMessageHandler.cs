/*
 * Applies add, update and delete messages for static asset groups to the database through the
 * asset group repository. Each of these opens its own DbContext on the given connection and saves
 * the change. It then marks the StaticGroup cache item and logs success. An exception at any of
 * these steps is caught and logged as a failure for the group id, so failures come back as result
 * entries rather than as thrown exceptions. Action messages touch no data; they are only logged as
 * received, with a false success flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class StaticGroupMessageHandler : MessageHandler<AssetGroup, AssetGroupDto>
    {
        #region Fields

        /// <summary>
        /// The only repository this handler uses; the base class is not given it.
        /// </summary>
        private readonly IAssetGroupRepository _assetGroupRepository;

        /// <summary>
        /// Label that every LogMessage call in this class passes to name the message type.
        /// </summary>
        protected readonly string TypeName = typeof(StaticGroupMessageHandler).Name;

        #endregion

        #region Constructors

        public StaticGroupMessageHandler(IAssetGroupRepository repository, IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // A null repository fails at construction rather than on the first message.
            _assetGroupRepository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        #endregion

        #region Messages

        protected override List<LecMessageResult> HandleAdd(AssetGroupDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            try
            {
                // The context is created per message on the caller's connection and disposed when
                // the using block ends, so nothing tracked carries over between messages.
                using (var context = DbContextFactory.Create(dbConnection, 35, Constants.ServiceName, Constants.AssetListLogAppName))
                {
                    var assetDomain = MapToDomainObject(param);

                    // The entity is built from the DTO, including its AssetGroupId, and is saved
                    // before the cache is touched.
                    _assetGroupRepository.AddAndSave(assetDomain, context);

                    // Reached only if the save succeeded. An exception from the save jumps to the
                    // catch block and skips this step.
                    InvalidateCache(context);

                    // The success entry reads the id from the saved entity, while the failure
                    // entry below has to use the DTO's id.
                    LogMessage(OnPremToLecMessageAction.AssetAdded, param.CloudId, assetDomain.AssetGroupId.ToString(), result, TypeName, true, null, null);
                }
            }
            catch (Exception e)
            {
                LogMessage(OnPremToLecMessageAction.AssetAdded, param.CloudId, param.AssetGroupId.ToString(), result, TypeName, false, e, null);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleUpdate(AssetGroupDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            try
            {
                using (var context = DbContextFactory.Create(dbConnection, 57, Constants.ServiceName, Constants.AssetListLogAppName))
                {
                    // If no group has this id and FindById returns null, MapFromDto throws on the
                    // null reference and the catch logs the update as failed.
                    var assetGroup = _assetGroupRepository.FindById(param.AssetGroupId, context);
                    // The loaded entity is overwritten field by field and then passed back to the
                    // repository to save.
                    _assetGroupRepository.UpdateAndSave(MapFromDto(param, assetGroup), context);

                    InvalidateCache(context);

                    LogMessage(OnPremToLecMessageAction.AssetUpdated, param.CloudId, param.AssetGroupId.ToString(), result, TypeName, true, null, null);
                }
            }
            catch (Exception e)
            {
                LogMessage(OnPremToLecMessageAction.AssetUpdated, param.CloudId, param.AssetGroupId.ToString(), result, TypeName, false, e, null);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleDelete(AssetGroupDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            try
            {
                using (var context = DbContextFactory.Create(dbConnection, 79, Constants.ServiceName, Constants.AssetListLogAppName))
                {
                    // Removes every group matching the DTO's id. The explicit SaveChanges then
                    // persists the removal before the cache is marked and success is logged.
                    _assetGroupRepository.RemoveBy((assetGroup) => assetGroup.AssetGroupId == param.AssetGroupId, context);
                    context.SaveChanges();

                    InvalidateCache(context);

                    LogMessage(OnPremToLecMessageAction.AssetDeleted, param.CloudId, param.AssetGroupId.ToString(), result, TypeName, true, null, null);
                }
            }
            catch (Exception e)
            {
                LogMessage(OnPremToLecMessageAction.AssetDeleted, param.CloudId, param.AssetGroupId.ToString(), result, TypeName, false, e, null);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleAction(AssetGroupDto param, IDbConnection dbConnection, string action)
        {
            var result = new List<LecMessageResult>();

            // Actions are not applied to static groups. The message is only logged, keyed by
            // OnPremId and with a false success flag, and no context is opened.
            LogMessage(OnPremToLecMessageAction.AssetActionReceived, param.CloudId, param.OnPremId.ToString(), result, TypeName, false, null, null);

            return result;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks only the StaticGroup cache item, within the same context as the change just
            // saved.
            SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.StaticGroup);
        }

        #endregion

        #region Mapper methods

        /// <summary>
        /// Builds a new, untracked entity from the four DTO fields; HandleAdd uses it, while
        /// HandleUpdate uses MapFromDto on the loaded entity instead.
        /// </summary>
        protected override AssetGroup MapToDomainObject(AssetGroupDto dtoObject)
        {
            return new AssetGroup()
            {
                AssetGroupId = dtoObject.AssetGroupId,
                Builtin = dtoObject.Builtin,
                Dynamic = dtoObject.Dynamic,
                Name = dtoObject.Name
            };
        }

        #endregion

        #region Assets

        // Map asset group from dto to domain
        private static AssetGroup MapFromDto(AssetGroupDto dto, AssetGroup assetGroup)
        {
            // Overwrites the loaded entity's fields, AssetGroupId included, with the DTO values.
            // The same instance is returned so HandleUpdate can pass it straight to UpdateAndSave.
            assetGroup.AssetGroupId = dto.AssetGroupId;
            assetGroup.Builtin = dto.Builtin;
            assetGroup.Dynamic = dto.Dynamic;
            assetGroup.Name = dto.Name;

            return assetGroup;
        }

        #endregion
    }
}
