/*
 * Turns a credential-mapping DTO for an SCCM scanning target into domain mapping records and
 * supplies the SCCM-specific steps to the generic credential message handler. Local target and
 * credential IDs are resolved from cloud IDs when the DTO lacks them, and the DTO is updated in
 * place. If asked, stored mappings missing from the DTO are removed. Existing rows are found so
 * their IDs are reused. Separate overrides write a missing cloud ID back onto the target and mark
 * the cache for a full rescan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class SccmScanningCredentialMappingMessageHandler : ScanningTargetCredentialMessageHandler<SccmScanningTargetCredential, ScanningTargetCredentialDto>
    {
        /// <summary>
        /// The target repository is kept here because the base constructor receives only the
        /// credential repository.
        /// </summary>
        private readonly ISccmScanningTargetRepository sccmTargetRepository;

        public SccmScanningCredentialMappingMessageHandler(
            ISccmScanningTargetCredentialRepository repository, ISccmScanningTargetRepository targetRepository, ISystemCredentialRepository systemCredentialRepository,
            IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) :
            base(repository, systemCredentialRepository, dbContextFactory,
                systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            sccmTargetRepository = targetRepository ?? throw new ArgumentNullException(nameof(targetRepository));
        }

        protected override void UpdateTargetWithCloudId(SccmScanningTargetCredential param, IDbContext context)
        {
            var target = sccmTargetRepository.FindById(param.ScanningTargetId, context);
            // A target that already has a cloud ID keeps it, and nothing is saved. A missing
            // target is ignored rather than reported.
            if (target != null && string.IsNullOrWhiteSpace(target.CloudId))
            {
                target.CloudId = param.CloudId;
                sccmTargetRepository.UpdateAndSave(target, context);
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Any mapping change requests a RescanAll cache update rather than one scoped to the
            // affected target.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.RescanAll);
        }

        protected override List<SccmScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // Zero means the DTO has no local target ID, so the target is looked up by
            // ScanningTargetCloudId. If nothing matches, the ID stays 0.
            if (dtoObject.ScanningTargetId == 0)
            {
                dtoObject.ScanningTargetId = sccmTargetRepository.FindByAsNoTracking(x => x.CloudId == dtoObject.ScanningTargetCloudId, context).FirstOrDefault()?.Id ?? 0;
            }
            if (dtoObject.ScanningTargetId == 0)
            {
                throw new Exception($"Could not find a SCCM target with ID {dtoObject.ScanningTargetId} and CloudID {dtoObject.ScanningTargetCloudId}");
            }

            foreach (var credential in dtoObject.Credentials)
            {
                // Credentials with CredId 0 are resolved by CloudId. This loop runs before any
                // removal, so one unresolved credential throws before any stored mapping is
                // deleted.
                if (credential.CredId == 0)
                {
                    credential.CredId = SystemCredentialRepository.FirstOrDefault(x => x.CloudId == credential.CloudId, context)?.Id ?? 0;
                    if (credential.CredId == 0)
                    {
                        throw new Exception($"Could not find a credential with ID {credential.CredId} and CloudID {credential.CloudId}");
                    }
                }
            }

            if (updateWithDeleteExistingMappings)
            {
                var existingMapped = Repository.FindByAsNoTracking(x => x.ScanningTargetId == dtoObject.ScanningTargetId, context);
                foreach (var credentialMapping in existingMapped)
                {
                    // This matches stored mapping IDs against DTO credential IDs. For example,
                    // stored mappings 5 and 7 against DTO IDs 5 and 0 remove only 7.
                    if (!dtoObject.Credentials.Any(x => x.Id == credentialMapping.Id))
                    {
                        Repository.RemoveBy(x => x.Id == credentialMapping.Id, context);
                    }
                }
            }

            var sccmCredentials = new List<SccmScanningTargetCredential>();
            foreach (var credential in dtoObject.Credentials)
            {
                // The (CredId, target) pair finds an existing mapping whose Id is reused.
                // Otherwise the Id is 0, which marks a new record.
                var id = Repository
                    .FindByAsNoTracking(x => x.CredId == credential.CredId &&
                                             x.ScanningTargetId == dtoObject.ScanningTargetId, context).FirstOrDefault()?.Id;
                sccmCredentials.Add(new SccmScanningTargetCredential
                {
                    CredId = credential.CredId,
                    ScanningTargetId = dtoObject.ScanningTargetId,
                    Priority = credential.Priority,
                    Id = id ?? 0,
                    CloudId = dtoObject.ScanningTargetCloudId
                });
            }

            return sccmCredentials;
        }
    }
}
