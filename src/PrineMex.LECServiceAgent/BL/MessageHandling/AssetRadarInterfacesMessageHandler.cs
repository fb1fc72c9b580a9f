/*
 * Handles asset radar interface messages by returning a list of LecMessageResult for add, update,
 * delete and action requests, each tagged with this handler's type name. Only the update path uses
 * the database. It opens a context on the supplied connection, finds a
 * SystemInitialNetworkInterface by Id or by CloudId, copies the EnabledForAssetRadar flag onto it
 * and saves it through the interface repository. Add, delete and action each record a single
 * result and read or write nothing. Cache invalidation names the asset radar configuration item.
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
    public partial class AssetRadarInterfacesMessageHandler : MessageHandler<SystemInitialNetworkInterface, AssetRadarInterfaceDto>
    {
        /// <summary>
        /// Repository for network interface records, used only by HandleUpdate to look up and save.
        /// </summary>
        private readonly ISystemInitialNetworkInterfaceRepository _initialNetworkInterfaceRepository;
        /// <summary>
        /// Class name passed as the type name argument to every result this handler creates.
        /// </summary>
        protected readonly string TypeName = typeof(AssetRadarInterfacesMessageHandler).Name;

        public AssetRadarInterfacesMessageHandler(IDbContextFactory dbContextFactory, 
                                                  ISystemUpdateRepository systemUpdateRepository, 
                                                  IAssetJournalRepository assetJournalRepository,
                                                  IDateTimeService dateTimeService,
                                                  ISystemInitialNetworkInterfaceRepository initialNetworkInterfaceRepository,
                                                  ICloudConfigurationRepository cloudConfigurationRepository,
                                                  IRoundTripJobExecutorFactory jobExecutorFactory) 
            : base(dbContextFactory,
                   systemUpdateRepository,
                   assetJournalRepository,
                   dateTimeService,
                   cloudConfigurationRepository,
                   jobExecutorFactory)
        {
            // Construction fails when the interface repository is missing; the other dependencies
            // go to the base constructor without a check here.
            _initialNetworkInterfaceRepository = initialNetworkInterfaceRepository  ?? throw new ArgumentNullException(nameof(initialNetworkInterfaceRepository));
        }
        
        /// <summary>
        /// Reads and writes nothing. It records one AssetRadarAdd result with the flag false and no
        /// exception, using OnPremId as text when present and null otherwise.
        /// </summary>
        protected override List<LecMessageResult> HandleAdd(AssetRadarInterfaceDto assetRadarInterfaceDto, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();
            
            AddMessageResult(OnPremToLecMessageAction.AssetRadarAdd,
                             assetRadarInterfaceDto.CloudId,
                             assetRadarInterfaceDto.OnPremId.HasValue ? assetRadarInterfaceDto.OnPremId.ToString() : null,
                             messageResults,
                             TypeName,
                             false,
                             null,
                             null);
            return messageResults;
        }

        /// <summary>
        /// Always returns exactly one result: a fail acknowledgement when no interface is found, a
        /// result flagged true after a save, or a result flagged false with the exception attached
        /// if anything in the try block throws, including context creation.
        /// </summary>
        protected override List<LecMessageResult> HandleUpdate(AssetRadarInterfaceDto assetRadarInterfaceDto, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();

            SystemInitialNetworkInterface interfaceToUpdate = null;
            try
            {
                // The context is built on the caller's connection and disposed at the end of the
                // block, before the success result is added.
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    // First verify if there is a id in the onprem, get interface
                    if (assetRadarInterfaceDto.Id.HasValue && assetRadarInterfaceDto.Id != 0)
                    {
                        // An Id of 0 counts as absent, so Id 42 loads record 42 while an Id of 0
                        // or null falls through to the CloudId search.
                        interfaceToUpdate = _initialNetworkInterfaceRepository.FindById(assetRadarInterfaceDto.Id.Value, context);
                    }
                    else
                    {
                        // Used when Id is null or 0: the first record whose CloudId matches, read
                        // without change tracking; if several records share that CloudId,
                        // whichever comes first is used.
                        interfaceToUpdate = _initialNetworkInterfaceRepository
                                                .GetAllAsNoTracking(context)
                                                .FirstOrDefault(f => f.CloudId == assetRadarInterfaceDto.CloudId);
                    }

                    if (interfaceToUpdate is null)
                    {
                        // The early return skips the success result, so the caller sees only this
                        // failure; the using block still disposes the context.
                        messageResults.Add(LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.AssetRadarDataUpdated,
                                                                              assetRadarInterfaceDto.CloudId,
                                                                              assetRadarInterfaceDto.OnPremId.HasValue ? assetRadarInterfaceDto.OnPremId.ToString() : null,
                                                                              TypeName,
                                                                              "Unable to indentify interface"));
                        return messageResults;
                    }
                    
                    // Only EnabledForAssetRadar is copied from the message; every other field of
                    // the stored record keeps its value.
                    interfaceToUpdate.EnabledForAssetRadar = assetRadarInterfaceDto.EnabledForAssetRadar;
                    _initialNetworkInterfaceRepository.UpdateAndSave(interfaceToUpdate, context);
                }

                AddMessageResult(OnPremToLecMessageAction.AssetRadarDataUpdated,
                                 assetRadarInterfaceDto.CloudId,
                                 assetRadarInterfaceDto.OnPremId.HasValue ? assetRadarInterfaceDto.OnPremId.ToString() : null,
                                 messageResults,
                                 TypeName,
                                 true,
                                 null,
                                 null);
            }
            catch (Exception ex)
            {
                // The exception is attached with the flag false, so no exception leaves this
                // method.
                AddMessageResult(OnPremToLecMessageAction.AssetRadarDataUpdated,
                                 assetRadarInterfaceDto.CloudId,
                                 assetRadarInterfaceDto.OnPremId.HasValue ? assetRadarInterfaceDto.OnPremId.ToString() : null,
                                 messageResults,
                                 TypeName,
                                 false,
                                 ex,
                                 null);
            }
            return messageResults;
        }

        /// <summary>
        /// Like HandleAdd, it touches no data and records one AssetRadarRemove result flagged
        /// false.
        /// </summary>
        protected override List<LecMessageResult> HandleDelete(AssetRadarInterfaceDto assetRadarInterfaceDto, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();

            AddMessageResult(OnPremToLecMessageAction.AssetRadarRemove,
                             assetRadarInterfaceDto.CloudId,
                             assetRadarInterfaceDto.OnPremId.HasValue ? assetRadarInterfaceDto.OnPremId.ToString() : null,
                             messageResults,
                             TypeName,
                             false,
                             null,
                             null);
            return messageResults;
        }

        /// <summary>
        /// The action string is not read; every call yields one AssetRadarDataReceived result
        /// flagged false.
        /// </summary>
        protected override List<LecMessageResult> HandleAction(AssetRadarInterfaceDto assetRadarInterfaceDto, IDbConnection dbConnection, string action)
        {
            var messageResults = new List<LecMessageResult>();

            AddMessageResult(OnPremToLecMessageAction.AssetRadarDataReceived,
                             assetRadarInterfaceDto.CloudId,
                             assetRadarInterfaceDto.OnPremId.HasValue ? assetRadarInterfaceDto.OnPremId.ToString() : null,
                             messageResults,
                             TypeName,
                             false,
                             null,
                             null);
            return messageResults;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the asset radar configuration cache item through the system update repository,
            // using the context the caller supplies.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { PrineMex.Domain.Enums.SystemUpdate.AssetRadarConfiguration });
        }
    }
}
