/*
 * Handles asset radar server messages. Add, update and delete each return one result without
 * touching the database, while HandleAction turns an action string into a change on an AsServer
 * record. Each recognised action has its own helper. The helper opens a context on the given
 * connection, finds the server with GetAsServer, sets one field, saves through the AsServer
 * repository and returns a success or failure acknowledgement. All three helpers share one lookup
 * rule: a non-blank ServerName selects by name, otherwise CloudId is matched. Cache invalidation
 * names the AsServer system update item.
 */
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
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class AssetRadarMessageHandler : MessageHandler<AssetRadarDto, AssetRadarDto>
    {
        /// <summary>
        /// Used by GetAsServer for lookups and by the three action helpers for saving.
        /// </summary>
        private readonly IAsServerRepository _asServerRepository;
        /// <summary>
        /// Passed as the type name to every result created in this class.
        /// </summary>
        protected readonly string TypeName = typeof(AssetRadarMessageHandler).Name;

        public AssetRadarMessageHandler(IDbContextFactory dbContextFactory, 
                                        ISystemUpdateRepository systemUpdateRepository, 
                                        IAssetJournalRepository assetJournalRepository,
                                        IDateTimeService dateTimeService,
                                        IAsServerRepository asServerRepository,
                                        ICloudConfigurationRepository cloudConfigurationRepository,
                                        IRoundTripJobExecutorFactory jobExecutorFactory) 
            : base(dbContextFactory,
                   systemUpdateRepository,
                   assetJournalRepository,
                   dateTimeService,
                   cloudConfigurationRepository,
                   jobExecutorFactory)
        {
            // Only the AsServer repository is checked here; the remaining dependencies go to the
            // base constructor.
            _asServerRepository = asServerRepository  ?? throw new ArgumentNullException(nameof(asServerRepository));
        }
        
        /// <summary>
        /// Reads and writes nothing. It records one AssetRadarAdd result flagged false, with
        /// OnPremId as text or null.
        /// </summary>
        protected override List<LecMessageResult> HandleAdd(AssetRadarDto assetRadarDto, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();

            AddMessageResult(OnPremToLecMessageAction.AssetRadarAdd,
                             assetRadarDto.CloudId,
                             assetRadarDto.OnPremId.HasValue ? assetRadarDto.OnPremId.ToString() : null,
                             messageResults,
                             TypeName,
                             false,
                             null,
                             null);
            return messageResults;
        }

        /// <summary>
        /// Unlike the interface handler's update, this changes nothing and records one
        /// AssetRadarDataUpdated result flagged false.
        /// </summary>
        protected override List<LecMessageResult> HandleUpdate(AssetRadarDto assetRadarDto, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();

            AddMessageResult(OnPremToLecMessageAction.AssetRadarDataUpdated,
                             assetRadarDto.CloudId,
                             assetRadarDto.OnPremId.HasValue ? assetRadarDto.OnPremId.ToString() : null,
                             messageResults,
                             TypeName,
                             false,
                             null,
                             null);
            return messageResults;
        }

        /// <summary>
        /// Records one AssetRadarRemove result flagged false; no record is removed.
        /// </summary>
        protected override List<LecMessageResult> HandleDelete(AssetRadarDto assetRadarDto, IDbConnection dbConnection)
        {
            var messageResults = new List<LecMessageResult>();

            AddMessageResult(OnPremToLecMessageAction.AssetRadarRemove,
                             assetRadarDto.CloudId,
                             assetRadarDto.OnPremId.HasValue ? assetRadarDto.OnPremId.ToString() : null,
                             messageResults,
                             TypeName,
                             false,
                             null,
                             null);
            return messageResults;
        }

        /// <summary>
        /// The action must match a case exactly, including letter case. A name outside the three
        /// cases, such as "Install", or a null action yields an empty list rather than a failure.
        /// </summary>
        protected override List<LecMessageResult> HandleAction(AssetRadarDto assetRadarDto, IDbConnection dbConnection, string action)
        {
            var messageResults = new List<LecMessageResult>();

            try
            {
                switch (action)
                {
                    case "check-compatibility":
                        // Each helper returns one acknowledgement, so a recognised action adds
                        // exactly one entry.
                        messageResults.Add(CheckAssetRadarCompatibility(assetRadarDto, dbConnection));
                        break;

                    case "install":
                        messageResults.Add(InstallAssetRadar(assetRadarDto, dbConnection));
                        break;

                    case "update-enable-status":
                        messageResults.Add(UpdateEnableStatus(assetRadarDto, dbConnection));
                        break;
                }
            }
            catch (Exception ex)
            {
                // The helpers catch their own exceptions, so this branch records only what escapes
                // them, flagged false with the exception attached.
                AddMessageResult(OnPremToLecMessageAction.AssetRadarDataReceived,
                                 assetRadarDto.CloudId,
                                 assetRadarDto.OnPremId.HasValue ? assetRadarDto.OnPremId.ToString() : null,
                                 messageResults,
                                 TypeName,
                                 false,
                                 ex,
                                 null);
            }

            return messageResults;
        }

        /// <summary>
        /// Requests a compatibility check by setting CheckAssetRadarCompatibilityNow on the matched
        /// server and saving it; the check itself is not run here. When no server matches, it
        /// returns a failure acknowledgement with a message. After the save it returns a success
        /// acknowledgement. If any step throws, it returns a failure acknowledgement with a null
        /// message and drops the exception.
        /// </summary>
        private LecMessageResult CheckAssetRadarCompatibility(AssetRadarDto asServerDto, IDbConnection dbConnection)
        {
            LecMessageResult lecMessageResult = null;
            AsServer asServer = null;
            try
            {
                // The context wraps the supplied connection and is disposed before the success
                // acknowledgement is built, and also on the early not-found return.
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    asServer = GetAsServer(asServerDto, context);
                    if (asServer is null)
                    {
                        return LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                           asServerDto.CloudId,
                                                                           asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                           TypeName,
                                                                           "Unable to indentify asset radar server associate.");
                    }

                    // Setting the flag to true is the whole request, so running this action twice
                    // leaves the same stored value.
                    asServer.CheckAssetRadarCompatibilityNow = true;
                    _asServerRepository.UpdateAndSave(asServer, context);
                }

                // Built only after the using block completes, so a failed save goes to the catch
                // instead.
                lecMessageResult = LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                                 asServerDto.CloudId,
                                                                                 asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                                 TypeName);
            }
            catch (Exception)
            {
                // The caught exception is not passed on, and the failure carries a null message,
                // unlike the not-found case.
                lecMessageResult = LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                              asServerDto.CloudId,
                                                                              asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                              TypeName,
                                                                              (string)null);
            }
            
            return lecMessageResult;
        }

        /// <summary>
        /// Follows the same steps as the compatibility check but sets InstallAssetRadarDriverNow to
        /// true. The not-found and exception cases return the same two kinds of failure
        /// acknowledgement.
        /// </summary>
        private LecMessageResult InstallAssetRadar(AssetRadarDto asServerDto, IDbConnection dbConnection)
        {
            LecMessageResult lecMessageResult = null;
            AsServer asServer = null;
            try
            {
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    asServer = GetAsServer(asServerDto, context);
                    if (asServer is null)
                    {
                        return LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                           asServerDto.CloudId,
                                                                           asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                           TypeName,
                                                                           "Unable to indentify asset radar server associate.");
                    }

                    // Only this flag changes; the server's other fields keep their stored values.
                    asServer.InstallAssetRadarDriverNow = true;
                    _asServerRepository.UpdateAndSave(asServer, context);
                }

                lecMessageResult = LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                                 asServerDto.CloudId,
                                                                                 asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                                 TypeName);
            }
            catch (Exception)
            {
                lecMessageResult = LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                              asServerDto.CloudId,
                                                                              asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                              TypeName,
                                                                              (string)null);
            }

            return lecMessageResult;
        }

        /// <summary>
        /// Follows the same steps again, but writes the message's AssetRadarMode into
        /// IsAssetRadarEnabled instead of setting a flag to true.
        /// </summary>
        private LecMessageResult UpdateEnableStatus(AssetRadarDto asServerDto, IDbConnection dbConnection)
        {
            LecMessageResult lecMessageResult = null;
            AsServer asServer = null;
            try
            {
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    asServer = GetAsServer(asServerDto, context);
                    if (asServer is null)
                    {
                        return LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                           asServerDto.CloudId,
                                                                           asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                           TypeName,
                                                                           "Unable to indentify asset radar server associate.");
                    }

                    // The mode is written as its numeric value cast to short.
                    asServer.IsAssetRadarEnabled = ((short)asServerDto.AssetRadarMode);
                    _asServerRepository.UpdateAndSave(asServer, context);
                }

                lecMessageResult = LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                                 asServerDto.CloudId,
                                                                                 asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                                 TypeName);
            }
            catch (Exception)
            {
                // As in the other helpers, the exception is discarded and the acknowledgement's
                // message is null.
                lecMessageResult = LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.AssetRadarDataReceived,
                                                                              asServerDto.CloudId,
                                                                              asServerDto.OnPremId.HasValue ? asServerDto.OnPremId.ToString() : null,
                                                                              TypeName,
                                                                              (string)null);
            }

            return lecMessageResult;
        }

        /// <summary>
        /// Chooses the lookup key from the message. A ServerName that is null, empty or only
        /// whitespace, such as "  ", falls back to a CloudId match read without change tracking;
        /// any other ServerName is looked up by name. Callers treat a null return as not found.
        /// </summary>
        private AsServer GetAsServer(AssetRadarDto asServerDto, IDbContext context)
        {
            if (string.IsNullOrWhiteSpace(asServerDto.ServerName))
            {
                // If several servers share a CloudId, the first one returned is used.
                return _asServerRepository.GetAllAsNoTracking(context).FirstOrDefault(f => f.CloudId == asServerDto.CloudId);
            } 
            else 
            {
                return _asServerRepository.GetAsServerByServerName(asServerDto.ServerName, context);
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the AsServer cache item through the system update repository, using the
            // caller's context.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { PrineMex.Domain.Enums.SystemUpdate.AsServer });
        }
    }
}
