/*
 * Applies IP location changes received as DTOs to the local store through the IP location
 * repository. There is one handler for each of add, update and delete, plus one for actions. Add,
 * update and delete each map the DTO to an IpLocation, open a context on the given connection,
 * write through the repository, mark the IP location cache items as changed, and record one result
 * entry. Any exception inside that block becomes a single failed entry instead of propagating.
 * Action messages are not processed and always yield one failed entry, and the context-based
 * mapping overload throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Enums;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.IpLocation;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class IpLocationMessageHandler : MessageHandler<IpLocation, IpLocationDto>
    {
        /// <summary>
        /// Repository for IpLocation rows; it is cast to IRepositoryBase&lt;IpLocation&gt; for add
        /// and update, and used directly for delete.
        /// </summary>
        private readonly IIpLocationRepository _ipLocationRepository;

        /// <summary>
        /// Class name passed as the source label in every result entry this handler records.
        /// </summary>
        protected readonly string TypeName = typeof(IpLocationMessageHandler).Name;

        #region Constructors
        public IpLocationMessageHandler(IIpLocationRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            this._ipLocationRepository = repository ?? throw new ArgumentNullException(nameof(repository));
        }
        #endregion

        #region HandleAdd

        protected override List<LecMessageResult> HandleAdd(IpLocationDto ipLocationDto, IDbConnection dbConnection)
        {
            // Mapping runs before the try block, so an exception here, such as the one a null DTO
            // causes, leaves this method instead of becoming a failed entry.
            IpLocation ipLocation = MapToDomainObject(ipLocationDto);
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                // The context is created on the caller's connection and disposed when the block
                // ends.
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    ((IRepositoryBase<IpLocation>)_ipLocationRepository).AddAndSave(ipLocation, context);
                    // Cache items are marked only after the save has returned; if the save throws,
                    // the cache step and the success entry are skipped and the catch records a
                    // failure.
                    this.InvalidateCache(context);
                    // The entry identifies the row by CloudId and by Id, which MapToDomainObject
                    // took from LocationId; for example, LocationId 42 is reported as "42".
                    AddLecMessageResultEntry(OnPremToLecMessageAction.Add, ipLocation.CloudId, ipLocation.Id.ToString(), lecMessageResults, TypeName, true, null);
                }
            }
            catch (Exception ex)
            {
                AddLecMessageResultEntry(OnPremToLecMessageAction.Add, ipLocation.CloudId, ipLocation.Id.ToString(), lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }
        #endregion

        #region HandleUpdate

        protected override List<LecMessageResult> HandleUpdate(IpLocationDto ipLocationDto, IDbConnection dbConnection)
        {
            IpLocation ipLocation = MapToDomainObject(ipLocationDto);
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    ((IRepositoryBase<IpLocation>)_ipLocationRepository).UpdateAndSave(ipLocation, context);
                    // Same order as add: save first, then mark the cache, then record the success
                    // entry.
                    this.InvalidateCache(context);

                    AddLecMessageResultEntry(OnPremToLecMessageAction.Update, ipLocation.CloudId, ipLocation.Id.ToString(), lecMessageResults, TypeName, true, null);
                }
            }
            catch (Exception ex)
            {
                AddLecMessageResultEntry(OnPremToLecMessageAction.Update, ipLocation.CloudId, ipLocation.Id.ToString(), lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }
        #endregion

        #region HandleDelete

        protected override List<LecMessageResult> HandleDelete(IpLocationDto ipLocationDto, IDbConnection dbConnection)
        {
            var ipLocation = MapToDomainObject(ipLocationDto);
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    // Rows are selected by Id alone; the other mapped fields do not affect which
                    // rows are removed, though CloudId still goes into the result entry.
                    _ipLocationRepository.RemoveBy(i => i.Id == ipLocation.Id, context);
                    this.InvalidateCache(context);

                    AddLecMessageResultEntry(OnPremToLecMessageAction.Delete, ipLocation.CloudId, ipLocation.Id.ToString(), lecMessageResults, TypeName, true, null);
                }
            }
            catch (Exception ex)
            {
                AddLecMessageResultEntry(OnPremToLecMessageAction.Delete, ipLocation.CloudId, ipLocation.Id.ToString(), lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }
        #endregion

        #region HandleAction

        protected override List<LecMessageResult> HandleAction(IpLocationDto ipLocationDto, IDbConnection dbConnection, string action)
        {
            var lecMessageResults = new List<LecMessageResult>();
            // Actions are not supported for IP locations. One failed entry with no exception is
            // returned, identified by the DTO's OnPremId rather than LocationId.
            AddLecMessageResultEntry(OnPremToLecMessageAction.Action, ipLocationDto.CloudId, ipLocationDto.OnPremId.ToString(), lecMessageResults, TypeName, false, null);
            return lecMessageResults;
        }
        #endregion

        protected override void InvalidateCache(EntityFramework.Toolkit.IDbContext context)
        {
            // Flags SystemUpdate.IPLocation in the given context, so add, update and delete all
            // share this one cache marker.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IPLocation);
        }

        #region Mapping

        protected override List<IpLocation> MapToDomainObject(IpLocationDto dtoObject, EntityFramework.Toolkit.IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // This method is not needed 
            throw new NotSupportedException();
        }

        protected override IpLocation MapToDomainObject(IpLocationDto dtoObject)
        {
            // Copies each DTO field onto a new IpLocation without checks or conversion. LocationId
            // becomes Id, which the delete predicate and the result entries rely on.
            var ipLocation = new IpLocation()
            {
                Id = dtoObject.LocationId,
                StartIp = dtoObject.StartIp,
                EndIp = dtoObject.EndIp,
                IPLocation = dtoObject.IpLocation,
                RealStart = dtoObject.RealStart,
                RealEnd = dtoObject.RealEnd,
                PackageShare = dtoObject.PackageShare,
                ShareUsername = dtoObject.ShareUsername,
                SharePassword = dtoObject.SharePassword,
                ShareKeyHash = dtoObject.ShareKeyHash,
                CloudId = dtoObject.CloudId
            };

            return ipLocation;
        }
        #endregion
    }
}
