/*
 * Processes add, update and delete messages for Active Directory domain scanning targets. The
 * shared scanning-target base handler does the persistence, and each operation is wrapped so that
 * an exception becomes an error result in the returned list instead of propagating. An update
 * first finds the local id from the cloud id when the message has none. It then stamps that id
 * onto every OU and site in the message and replaces the stored OU and site rows for the domain
 * before the base update runs. Cache invalidation marks the AD scanning-target item.
 */
namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using EntityFramework.Toolkit;

    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Lec.Enums;
    using PrineMex.Domain.ScanningTargets;
    using PrineMex.IDL;
    using PrineMex.IDL.ActiveDirectory;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.ScanningTargets;
    using PrineMex.IDL.Toolkit;
    using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
    using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
    using PrineMex.Utilities;

    /// <summary>
    /// Handles the incoming Ad domain scanning target messages and makes sure they are handle
    /// </summary>
    public partial class AdDomainScanningTargetMessageHandler : ScanningTargetMessageHandler<AdDomainScanningTarget, AdDomainScanningTargetDto>
    {
        /// <summary>
        /// Holds the domain's OU rows, keyed by AdDomainId; HandleUpdate deletes and re-adds them
        /// on every update.
        /// </summary>
        private readonly IAdDomainOuRepository adDomainOuRepository;
        private readonly IAdDomainSiteRepository adDomainSiteRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdDomainScanningTargetMessageHandler"/> class.
        /// </summary>
        /// <param name="repository">The ActiveDomain repository</param>
        /// <param name="adDomainOuRepository">The <see cref="IAdDomainOuRepository"/></param>
        /// <param name="adDomainSiteRepository">The <see cref="IAdDomainSiteRepository"/></param>
        /// <param name="dbContextFactory">The instance of the IDbConetxtfactory</param>
        /// <param name="systemUpdateRepository">The instance of the ISystemUpdateRepository</param>
        /// <param name="assetJournalRepository">The journal of all assets that have ben added, updated or removed</param>
        /// <param name="dateTimeService">The <see cref="IDateTimeService"/></param>
        /// <param name="cloudConfigurationRepository">The <see cref="ICloudConfigurationRepository"/></param>
        /// <param name="jobExecutorFactory">The instance of the IJobExecutorFactory</param>
        public AdDomainScanningTargetMessageHandler(
            IAdDomainScanningTargetRepository repository,
            IAdDomainOuRepository adDomainOuRepository,
            IAdDomainSiteRepository adDomainSiteRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // A missing repository fails at construction instead of on the first update message.
            this.adDomainOuRepository = adDomainOuRepository ?? throw new ArgumentNullException(nameof(adDomainOuRepository));
            this.adDomainSiteRepository = adDomainSiteRepository ?? throw new ArgumentNullException(nameof(adDomainSiteRepository));
        }

        /// <inheritdoc/>
        protected override List<LecMessageResult> HandleAdd(AdDomainScanningTargetDto param, IDbConnection dbConnection)
        {
            // Stays empty on success, because the base result is returned directly; only
            // AddErrorResult fills it.
            var results = new List<LecMessageResult>();

            try
            {
                return base.HandleAdd(param, dbConnection);
            }
            catch (Exception e)
            {
                // Any exception from the base add becomes an AddScanningTargetError result
                // carrying the cloud id and on-prem id, so the caller gets a list rather than an
                // exception.
                AddErrorResult(OnPremToLecMessageAction.AddScanningTargetError, param.CloudId, param.OnPremId?.ToString(), results, TypeName, false, e);
            }

            return results;
        }

        /// <inheritdoc/>
        protected override List<LecMessageResult> HandleDelete(AdDomainScanningTargetDto param, IDbConnection dbConnection)
        {
            var results = new List<LecMessageResult>();

            try
            {
                // If the base delete throws, nothing from it is copied, and the list holds only
                // the error result added below.
                results.AddRange(base.HandleDelete(param, dbConnection));
            }
            catch (Exception e)
            {
                AddErrorResult(OnPremToLecMessageAction.DeleteScanningTargetError, param.CloudId, param.OnPremId?.ToString(), results, TypeName, false, e);
            }

            return results;
        }

        /// <inheritdoc/>
        protected override List<LecMessageResult> HandleUpdate(AdDomainScanningTargetDto param, IDbConnection dbConnection)
        {
            var results = new List<LecMessageResult>();

            try
            {
                // A zero id means the message lacks the local id, so it is looked up by cloud id.
                // For example, id 0 with CloudId "abc" takes the Id of the first stored target
                // whose CloudId is "abc"; no match leaves 0.
                if (param.ScanningTargetId == 0)
                {
                    // Without a cloud id there is nothing to search by, so the update fails here
                    // and is reported as an error result.
                    if (string.IsNullOrWhiteSpace(param.CloudId))
                    {
                        throw new Exception(Resources.Messages.CloudIdIsUnknownForOnPremScanningTarget);
                    }

                    using (var contextCheck = DbContextFactory.Create(dbConnection, LogEntity.AllScanningTargetTypes, className, Resources.Messages.DbGetScanningTargetForUpdate))
                    {
                        // The lookup is read-only and takes the first match if several targets
                        // share the cloud id.
                        var ad = Repository.GetAllAsNoTracking(contextCheck).FirstOrDefault(a => a.CloudId == param.CloudId);

                        // we need the id
                        param.ScanningTargetId = ad?.Id ?? 0;
                    }
                }

                // Still zero means no stored domain matched the cloud id, so the update stops
                // before touching any OU or site rows.
                if (param.ScanningTargetId == 0)
                {
                    throw new Exception(Resources.Messages.AppDomainScanningTargetCanNotByUpdatedCloudIdIsUnknownForDomain + param.Domainname + Resources.Messages.YouCanForceAddItByEnablingAutoDiscoveryForDomain);
                }

                // The re-added OU and site rows must reference the resolved domain id; the
                // incoming id on each child is overwritten.
                if (param.Ous?.Any() == true)
                {
                    foreach (var ou in param.Ous)
                    {
                        ou.AdDomainId = param.ScanningTargetId;
                    }
                }

                if (param.Sites?.Any() == true)
                {
                    foreach (var s in param.Sites)
                    {
                        s.AdDomainId = param.ScanningTargetId;
                    }
                }

                // Existing OU and site rows for the domain are removed first and then the
                // message's rows are added, so a null or empty list leaves the domain with none of
                // that kind.
                using (var context = DbContextFactory.Create(dbConnection, LogEntity.ActiveDirectorySites, className, Resources.Messages.DbGetScanningTargetForUpdate))
                {
                    // Deleting before adding keeps the new rows from being matched by this removal
                    // filter.
                    adDomainOuRepository.RemoveBy(a => a.AdDomainId == param.ScanningTargetId, context);
                    adDomainSiteRepository.RemoveBy(a => a.AdDomainId == param.ScanningTargetId, context);

                    param.Ous?.ForEach(x => adDomainOuRepository.Add(x, context));
                    param.Sites?.ForEach(x => adDomainSiteRepository.Add(x, context));
                }

                // The base update runs only after the child rows were replaced, and it uses the
                // resolved ScanningTargetId. If the replacement throws, this call is skipped.
                results.AddRange(base.HandleUpdate(param, dbConnection));
            }
            catch (Exception e)
            {
                // Failures in the id lookup, the child-row replacement or the base update all end
                // here as a single UpdateScanningTargetError result.
                AddErrorResult(OnPremToLecMessageAction.UpdateScanningTargetError, param.CloudId, param.OnPremId?.ToString(), results, TypeName, false, e);
            }

            return results;
        }

        /// <inheritdoc/>
        protected override void InvalidateCache(IDbContext context)
        {
            // Only the AD scanning-target cache item is marked, not the general scanning-target
            // item used by other handlers.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { SystemUpdate.ScanningTargetsAd });
        }

        /// <inheritdoc/>
        protected override List<AdDomainScanningTarget> MapToDomainObject(AdDomainScanningTargetDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // The context-based mapping overload is not supported for this target type, so any
            // call to it throws.
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        protected override AdDomainScanningTarget MapToDomainObject(AdDomainScanningTargetDto dtoObject)
        {
            // ScanningTargetId becomes Id, and the DTO's OU and site lists are set as the object
            // collections.
            return new AdDomainScanningTarget
            {
                CloudId = dtoObject.CloudId,
                Description = dtoObject.Description,
                Domainname = dtoObject.Domainname,
                Enabled = dtoObject.Enabled,
                ErrorText = dtoObject.ErrorText,
                Id = dtoObject.ScanningTargetId,
                LastScanned = dtoObject.LastScanned,
                Netbiosname = dtoObject.Netbiosname,
                OusAsObject = dtoObject.Ous,
                SitesAsObject = dtoObject.Sites,
                ServerName = dtoObject.ServerName,
                ScanNow = dtoObject.ScanNow,
                ScanSchedule = dtoObject.ScanSchedule
            };
        }
    }
}
