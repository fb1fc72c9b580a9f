/*
 * Applies IP exclusion messages to the local database by turning each IpExclusionDto into an
 * IpExclude and passing it to the IP exclusion repository. Add, update and delete follow the same
 * order: map the DTO, open a context on the caller's connection, save the change, mark the IP
 * exclusion cache item as updated, then record a success result. An exception in the save or cache
 * step is caught and recorded as a failure result instead of being rethrown. Any other action is
 * answered at once with a failure result, and every handler returns a new list with the results it
 * recorded.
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
    public partial class IpExclusionMessageHandler : MessageHandler<IpExclude, IpExclusionDto>
    {
        /// <summary>
        /// Repository that performs and saves the add, update and remove calls; the constructor
        /// rejects null.
        /// </summary>
        private readonly IIpExclusionRepository _ipExclusionRepository;

        /// <summary>
        /// Handler class name, passed with every result this handler records.
        /// </summary>
        protected readonly string TypeName = typeof(IpExclusionMessageHandler).Name;

        /// <summary>
        /// Constructor
        /// </summary>
        public IpExclusionMessageHandler(
            IDbContextFactory dbContextFactory,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            IIpExclusionRepository ipExclusionRepository,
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
            // Fails at construction rather than at the first message if the repository was not
            // supplied.
            _ipExclusionRepository = ipExclusionRepository ?? throw new ArgumentNullException(nameof(ipExclusionRepository));
        }

        protected override List<LecMessageResult> HandleAdd(IpExclusionDto ipExclusionDto, IDbConnection dbConnection)
        {
            // Mapping happens before the try block, so an exception here (a null DTO, for example)
            // reaches the caller and no result is recorded; the mapped object is also what the
            // catch block reads CloudId and Id from.
            IpExclude ipExclude = MapToDomainObject(ipExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                // The context uses the connection passed in and is disposed when the block ends,
                // including when an exception is thrown.
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    _ipExclusionRepository.AddAndSave(ipExclude, context);
                    // The cache update runs after the save inside the same try, so if it throws,
                    // the row is already saved but the catch records a failure for this message.
                    InvalidateCache(context);

                    // Success is recorded only after both the save and the cache update have
                    // finished; the identifier is the mapped Id as a string.
                    SaveMessageResult(OnPremToLecMessageAction.Add, ipExclude.CloudId, ipExclude.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                // The failure result carries the exception and uses the same action, CloudId and
                // Id as the success path.
                SaveMessageResult(OnPremToLecMessageAction.Add, ipExclude.CloudId, ipExclude.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleUpdate(IpExclusionDto ipExclusionDto, IDbConnection dbConnection)
        {
            IpExclude ipExclude = MapToDomainObject(ipExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    // Same order as HandleAdd, with the change saved as an update of the existing
                    // exclusion.
                    _ipExclusionRepository.UpdateAndSave(ipExclude, context);
                    InvalidateCache(context);

                    SaveMessageResult(OnPremToLecMessageAction.Update, ipExclude.CloudId, ipExclude.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                SaveMessageResult(OnPremToLecMessageAction.Update, ipExclude.CloudId, ipExclude.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleDelete(IpExclusionDto ipExclusionDto, IDbConnection dbConnection)
        {
            IpExclude ipExclude = MapToDomainObject(ipExclusionDto);

            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            try
            {
                using (IDbContext context = DbContextFactory.Create(dbConnection))
                {
                    // Removes the exclusion matching the mapped object, then marks the cache as
                    // changed.
                    _ipExclusionRepository.RemoveAndSave(ipExclude, context);
                    InvalidateCache(context);

                    SaveMessageResult(OnPremToLecMessageAction.Delete, ipExclude.CloudId, ipExclude.Id.ToString(), messageResults, TypeName, true);
                }
            }
            catch (Exception exception)
            {
                SaveMessageResult(OnPremToLecMessageAction.Delete, ipExclude.CloudId, ipExclude.Id.ToString(), messageResults, TypeName, false, exception);
            }

            return messageResults;
        }

        protected override List<LecMessageResult> HandleAction(IpExclusionDto ipExclusionDto, IDbConnection dbConnection, string action)
        {
            List<LecMessageResult> messageResults = new List<LecMessageResult>();

            // The action name is ignored: every custom action gets a NotImplementedAction failure,
            // identified by the DTO's CloudId and OnPremId, and nothing is written to the
            // database.
            SaveMessageResult(OnPremToLecMessageAction.NotImplementedAction, ipExclusionDto.CloudId, ipExclusionDto.OnPremId.ToString(),
                messageResults, TypeName, false);

            return messageResults;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks only the IpExclusion system-update item, so cache items for other exclusion
            // types are not touched.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { SystemUpdate.IpExclusion });
        }

        protected override IpExclude MapToDomainObject(IpExclusionDto dtoObject)
        {
            // Copies six fields from the DTO; IpExclude members not listed here keep their default
            // values.
            return new IpExclude
            {
                Id = dtoObject.Id,
                IpAddress = dtoObject.IpAddress,
                ServerName = dtoObject.ServerName,
                Comment = dtoObject.Comment,
                AssetExclusionReasonId = dtoObject.AssetExclusionReasonId,
                CloudId = dtoObject.CloudId
            };
        }
    }
}
