/*
 * Turns an incoming credential-mapping record for a ChromeOS scanning target into a list of
 * ChromeOsScanningTargetCredential entities, one per listed credential. Cloud identifiers are
 * resolved to local IDs through the target and system-credential repositories, and the resolved
 * values are written back into the DTO. When asked, stored mappings for the target that are
 * missing from the incoming list are removed first. Separate overrides copy the mapping's CloudId
 * onto the target when the target has none, and mark the ChromeOS target cache for refresh.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    /// <summary>
    /// Specialises the shared credential-mapping handler for ChromeOS targets; the extra target
    /// repository is used to find and update the target the credentials belong to.
    /// </summary>
    public class ChromeOsScanningCredentialMappingMessageHandler : ScanningTargetCredentialMessageHandler<ChromeOsScanningTargetCredential, ScanningTargetCredentialDto>
    {
        private readonly IChromeOsScanningTargetRepository targetRepository;

        public ChromeOsScanningCredentialMappingMessageHandler(IChromeOsScanningTargetCredentialRepository repository,
            IChromeOsScanningTargetRepository targetRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            ISystemCredentialRepository systemCredentialRepository,
            IDL.Lec.IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            IDL.Lec.ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory
            ) : base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            this.targetRepository = targetRepository ?? throw new ArgumentNullException(nameof(targetRepository));
        }

        /// <summary>
        /// The target's CloudId is filled in only when the target exists and its CloudId is blank,
        /// so an existing cloud ID is never overwritten.
        /// </summary>
        protected override void UpdateTargetWithCloudId(ChromeOsScanningTargetCredential param, IDbContext context)
        {
            var target = targetRepository.FindById(param.ScanningTargetId, context: context);
            if (target != null && string.IsNullOrWhiteSpace(target.CloudId))
            {
                target.CloudId = param.CloudId;
                targetRepository.UpdateAndSave(target, context);
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the ChromeOS target cache items as changed through the system-update
            // repository, using the same context as the surrounding work.
            SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.ChromeOsapiTarget);
        }

        protected override List<ChromeOsScanningTargetCredential> MapToDomainObject(
            ScanningTargetCredentialDto dtoObject,
            IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // A local ID of 0 means the sender knew only the cloud ID, so the target is looked up
            // by CloudId; if nothing matches, the ID stays 0.
            if (dtoObject.ScanningTargetId == 0)
            {
                dtoObject.ScanningTargetId =
                    this.targetRepository.FindByAsNoTracking(c => c.CloudId == dtoObject.ScanningTargetCloudId, context: context)
                        .FirstOrDefault()?.Id ?? 0;
            }

            // Reached when neither the local ID nor the cloud ID led to a target.
            if (dtoObject.ScanningTargetId == 0)
            {
                throw new Exception($"Can't find ScanningTarget with ID={dtoObject.ScanningTargetId} Cloud={dtoObject.ScanningTargetCloudId}");
            }

            foreach (var item in dtoObject.Credentials)
            {
                // Credentials sent without a local ID are resolved by CloudId, and the DTO item is
                // updated in place; a credential that cannot be resolved stops the whole mapping.
                if (item.CredId == 0)
                {
                    item.CredId = this.SystemCredentialRepository.FirstOrDefault(
                        predicate: x => x.CloudId == item.CloudId,
                        context: context)?.Id ?? 0;
                    if (item.CredId == 0)
                    {
                        throw new Exception(
                            $"Can't find AppServer Credential with ID={item.CredId} Cloud={item.CloudId}");
                    }
                }
            }

            // Removes stored mappings whose credential is not in the incoming list. Example:
            // stored credentials 5 and 7, incoming 7 and 9, so only the mapping for 5 is removed.
            if (updateWithDeleteExistingMappings)
            {
                foreach (var item in Repository.FindByAsNoTracking(
                        predicate: x => x.ScanningTargetId == dtoObject.ScanningTargetId,
                        context: context))
                {
                    if (dtoObject.Credentials.All(x => x.CredId != item.CredId))
                    {
                        Repository.RemoveBy(predicate: p => p.Id == item.Id, context: context);
                    }
                }
            }

            var result = new List<ChromeOsScanningTargetCredential>();
            foreach (var item in dtoObject.Credentials)
            {
                // If a mapping for this credential and target already exists, its Id is reused so
                // it is updated rather than added; otherwise the DTO's Id is used.
                var existing = Repository.FindByAsNoTracking(
                        predicate: p => p.CredId == item.CredId &&
                                        p.ScanningTargetId == dtoObject.ScanningTargetId,
                        context: context)
                    .FirstOrDefault()?.Id;
                // Every entity in the result receives the DTO's single CloudId, not a
                // per-credential value.
                result.Add(new ChromeOsScanningTargetCredential
                {
                    CredId = item.CredId,
                    ScanningTargetId = dtoObject.ScanningTargetId,
                    Priority = item.Priority,
                    Id = existing ?? dtoObject.Id,
                    CloudId = dtoObject.CloudId
                });
            }

            return result;
        }
    }
}
