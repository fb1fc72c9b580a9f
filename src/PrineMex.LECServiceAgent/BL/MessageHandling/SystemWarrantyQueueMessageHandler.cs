/*
 * Queues assets for warranty processing in response to cloud messages. HandleAdd inserts a queue
 * entry stamped with the database time unless the related asset is already queued. Update and
 * delete messages are only logged, with a false success flag. HandleAction has two paths. For a
 * Failed or All scan mode it builds one DTO per asset the asset repository returns for the server
 * and runs HandleAdd on each. For a single asset it runs HandleAdd only when the action is
 * ProcessSystemForWarranty. Each nested HandleAdd opens its own context on the same connection,
 * and its results are gathered into the action's list.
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
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class SystemWarrantyQueueMessageHandler : CloudMessageHandler<SystemWarrantyQueue, SystemWarrantyQueueDto>
    {
        #region Fields

        /// <summary>
        /// Writes the queue rows and checks whether an asset is already queued.
        /// </summary>
        private readonly ISystemWarrantyQueueRepository _systemWarrantyQueueRepository;
        /// <summary>
        /// Resolves the related asset in HandleAdd and lists the asset ids for the scan modes in
        /// HandleAction.
        /// </summary>
        private readonly IAssetRepository _assetRepository;
        /// <summary>
        /// Used only by the Failed scan mode, to find failed warranties that should be rescanned.
        /// </summary>
        private readonly IWarrantyRepository _warrantyRepository;

        #endregion


        #region Constructors

        public SystemWarrantyQueueMessageHandler(ISystemWarrantyQueueRepository systemWarrantyQueueRepository,
            IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService,
            IAssetRepository assetRepository, IWarrantyRepository warrantyRepository,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            _systemWarrantyQueueRepository = systemWarrantyQueueRepository ?? throw new ArgumentNullException(nameof(systemWarrantyQueueRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _warrantyRepository = warrantyRepository ?? throw new ArgumentNullException(nameof(warrantyRepository));
        }

        #endregion


        #region Variables

        /// <summary>
        /// Uses the queue entity's type name rather than the handler's as the log label.
        /// </summary>
        protected string TypeName = typeof(SystemWarrantyQueue).Name;

        #endregion


        #region Messages

        protected override List<LecMessageResult> HandleAdd(SystemWarrantyQueueDto systemWarrantyQueueDto, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            // Mapping is done before the try so the catch block can log the DTO's CloudId and
            // AssetId. A null DTO makes this line throw outside the try, so that exception reaches
            // the caller.
            var systemWarrantyQueueDomainObject = MapToDomainObject(systemWarrantyQueueDto);

            try
            {
                using (var context = DbContextFactory.Create(dbConnection, 43, Constants.ServiceName, Constants.AssetWarrantyLogAppName))
                {
                    // The base helper looks up the asset for this DTO. Its Id, not the DTO's
                    // AssetId, is what the duplicate check below uses.
                    var relatedAsset = GetRelatedAsset(systemWarrantyQueueDto, context, _assetRepository);
                    
                    // An asset already queued is not added again, but the message is still logged
                    // as a success below.
                    if (!_systemWarrantyQueueRepository.IsAssetAlreadyInQueue(relatedAsset.Id, context))                   
                    {
                        // Replaces any TimeStamp copied from the DTO with the database's current
                        // time.
                        systemWarrantyQueueDomainObject.TimeStamp = DateTimeService.GetDatabaseDateTime();
                        _systemWarrantyQueueRepository.AddAndSave(systemWarrantyQueueDomainObject, context);
                    }

                    // Logged with success true whether a row was inserted or the asset was already
                    // queued.
                    LogMessage(OnPremToLecMessageAction.AssetAdded, systemWarrantyQueueDomainObject.CloudId, systemWarrantyQueueDomainObject.AssetId.ToString(), result, TypeName, true, null, null);
                }
            }
            catch (Exception e)
            {
                LogMessage(OnPremToLecMessageAction.AssetAdded, systemWarrantyQueueDomainObject.CloudId, systemWarrantyQueueDomainObject.AssetId.ToString(), result, TypeName, false, e, null);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleUpdate(SystemWarrantyQueueDto systemWarrantyQueueDto, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            // Updates are not supported. The message is only logged, keyed by OnPremId, and
            // nothing is read or written.
            LogMessage(OnPremToLecMessageAction.AssetUpdated, systemWarrantyQueueDto.CloudId, systemWarrantyQueueDto.OnPremId.ToString(), result, TypeName, false, null, null);

            return result;
        }

        protected override List<LecMessageResult> HandleDelete(SystemWarrantyQueueDto systemWarrantyQueueDto, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            // Deletes are likewise only logged with a false success flag; no queue row is removed.
            LogMessage(OnPremToLecMessageAction.AssetDeleted, systemWarrantyQueueDto.CloudId, systemWarrantyQueueDto.OnPremId.ToString(), result, TypeName, false, null, null);

            return result;
        }

        protected override List<LecMessageResult> HandleAction(SystemWarrantyQueueDto systemWarrantyQueueDto, IDbConnection dbConnection, string action)
        {
            var systemWarrantyQueueDomainObject = MapToDomainObject(systemWarrantyQueueDto);
            var result = new List<LecMessageResult>();

            // The scan mode is checked before the action string and the AssetId check, so Failed
            // and All messages need no AssetId and return from their own branch.
            if (systemWarrantyQueueDto.ScanMode == ScanMode.Failed)
            {
                using (var context = DbContextFactory.Create(dbConnection, 85, Constants.ServiceName, Constants.AssetWarrantyLogAppName))
                {
                    // Failed warranties are filtered by the asset repository for the DTO's server.
                    // Each returned Key becomes the AssetId of a new DTO, which has no CloudId
                    // set, so those queue rows and log entries carry the default CloudId.
                    var assetList =
                        _warrantyRepository.GetAllFailedAssetWarrantiesToRescan(context);

                    var modeDtos = _assetRepository.GetAssetIdsWithAssetCustomState1(assetList, systemWarrantyQueueDto.ServerName, context)
                        .Select(a => new SystemWarrantyQueueDto() {AssetId = a.Key}).ToList();

                    // No matching assets is still logged as a success, with a note, so the
                    // returned list holds that single entry.
                    if (!modeDtos.Any())
                    {
                        LogMessage(OnPremToLecMessageAction.AssetAdded, systemWarrantyQueueDomainObject.CloudId,  systemWarrantyQueueDomainObject.AssetId.ToString(),
                            result, TypeName, true, null, "Failed mode procedure did not return any assets");
                    }
                    else
                    {
                        foreach (var storedProcedureResultDto in modeDtos)
                        {
                            // Each HandleAdd catches its own exceptions, so a failure for one
                            // asset is logged and the loop goes on to the next. The results for
                            // all assets are appended in order.
                            result.AddRange(HandleAdd(storedProcedureResultDto, dbConnection));
                        }
                    }
                }
                // Returning here keeps a Failed message from reaching the All branch or the
                // single-asset checks.
                return result;
            }
            if (systemWarrantyQueueDto.ScanMode == ScanMode.All)
            {
                using (var context = DbContextFactory.Create(dbConnection, 112, Constants.ServiceName, Constants.AssetWarrantyLogAppName))
                {
                    // Same expansion as the Failed mode, but over every asset the repository
                    // returns for the server, with no failed-warranty filter.
                    var modeDtos = _assetRepository.GetAllAssetIdsWithAssetCustomState1(systemWarrantyQueueDto.ServerName, context)
                        .Select(a => new SystemWarrantyQueueDto() { AssetId = a.Key }).ToList();

                    if (!modeDtos.Any())
                    {
                        LogMessage(OnPremToLecMessageAction.AssetAdded, systemWarrantyQueueDomainObject.CloudId, systemWarrantyQueueDomainObject.AssetId.ToString(),
                            result, TypeName, true, null, "All mode procedure did not return any assets");
                    }
                    else
                    {
                        foreach (var storedProcedureResultDto in modeDtos)
                        {
                            result.AddRange(HandleAdd(storedProcedureResultDto, dbConnection));
                        }
                    }
                }
                return result;
            }

            // Only the single-asset path needs an AssetId. This exception is not caught in this
            // method, so it reaches the caller.
            if (systemWarrantyQueueDomainObject.AssetId == 0)
            {
                throw new ArgumentException("AssetId can not be 0 for message handler SystemWarrantyQueueMessageHandler");
            }

            // Only ProcessSystemForWarranty queues the asset. Any other action is logged as
            // received with a false success flag.
            if (action == LecMessageActionJson.ProcessSystemForWarranty)
            {
                result.AddRange(HandleAdd(systemWarrantyQueueDto, dbConnection));
            }
            else
            {
                LogMessage(OnPremToLecMessageAction.AssetActionReceived, systemWarrantyQueueDomainObject.CloudId, systemWarrantyQueueDomainObject.AssetId.ToString(), result, TypeName, false, null, null);
            }

            return result;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // No invalidation needed for SystemWarrantyQueue
        }

        #endregion

        #region Mapper methods

        /// <summary>
        /// Copies only three fields; HandleAdd later overwrites TimeStamp with the database time
        /// before saving.
        /// </summary>
        protected override SystemWarrantyQueue MapToDomainObject(SystemWarrantyQueueDto dtoObject)
        {
            return new SystemWarrantyQueue()
            {
                AssetId = dtoObject.AssetId,
                CloudId = dtoObject.CloudId,
                TimeStamp = dtoObject.TimeStamp
            };
        }

        #endregion
    }
}
