/*
 * Turns a credential-mapping message for an Intune scanning target into the domain mappings the
 * generic base handler works with, plus the target- and cache-specific hooks it overrides.
 * MapToDomainObject resolves missing local ids from cloud ids, optionally deletes stored mappings
 * the message no longer lists, and reuses the ids of mappings already stored.
 * UpdateTargetWithCloudId and InvalidateCache act on the Intune target repository and its cache
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    /// <summary>
    /// Specialises the shared credential-mapping handler for IntuneScanningTargetCredential rows
    /// fed by ScanningTargetCredentialDto messages.
    /// </summary>
    public class IntuneScanningCredentialMappingMessageHandler : ScanningTargetCredentialMessageHandler
        <IntuneScanningTargetCredential, ScanningTargetCredentialDto>
    {
        private readonly IIntuneScanningTargetRepository _intuneScanningTargetRepository;

        public IntuneScanningCredentialMappingMessageHandler(
            IIntuneScanningTargetCredentialRepository repository,
            IIntuneScanningTargetRepository targetRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            ISystemCredentialRepository systemCredentialRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository,
                assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Fails fast at construction so a missing target repository cannot surface later as a
            // null reference.
            _intuneScanningTargetRepository = targetRepository
                ?? throw new ArgumentNullException(nameof(targetRepository));
        }

        protected override void UpdateTargetWithCloudId(IntuneScanningTargetCredential param, IDbContext context)
        {
            var target = _intuneScanningTargetRepository.FindById(param.ScanningTargetId, context);
            // The cloud id is copied only when the target has none, so an existing value is never
            // overwritten; an unknown target id is ignored.
            if (target is not null && string.IsNullOrWhiteSpace(target.CloudId))
            {
                target.CloudId = param.CloudId;
                _intuneScanningTargetRepository.UpdateAndSave(target, context);
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Only the Intune scanning target cache entry is marked as updated.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IntuneScanningTarget);
        }

        protected override List<IntuneScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject,
            IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // A zero id means the message carries only the cloud id; the first target with that
            // CloudId is used, and no match leaves it zero.
            if (dtoObject.ScanningTargetId == 0)
            {
                dtoObject.ScanningTargetId = _intuneScanningTargetRepository
                    .FindByAsNoTracking(t => t.CloudId == dtoObject.ScanningTargetCloudId, context).FirstOrDefault()?.Id ?? 0;
            }

            if (dtoObject.ScanningTargetId == 0)
            {
                throw new Exception($"Invalid ScanningTargetId {dtoObject.ScanningTargetId} for ScanningTargetCloudId {dtoObject.ScanningTargetCloudId}");
            }

            foreach (var credential in dtoObject.Credentials)
            {
                // Resolved ids are written back into the incoming DTO, so callers see the
                // filled-in CredId afterwards.
                if (credential.CredId == 0)
                {
                    credential.CredId = SystemCredentialRepository
                        .FirstOrDefault(c => c.CloudId == credential.CloudId, context)?.Id ?? 0;

                    if (credential.CredId == 0)
                    {
                        throw new Exception($"Invalid CredId {credential.CredId} for CloudId {credential.CloudId}");
                    }
                }
            }

            // Removal runs before the mappings are built and uses ids already resolved, so
            // matching is by local CredId.
            if (updateWithDeleteExistingMappings)
            {
                foreach (var dbMapping in Repository.FindByAsNoTracking(m =>
                             m.ScanningTargetId == dtoObject.ScanningTargetId, context))
                {
                    // With an empty Credentials list, All is true for every stored mapping, so all
                    // mappings of the target are removed.
                    if (dtoObject.Credentials.All(c => c.CredId != dbMapping.CredId))
                    {
                        Repository.RemoveBy(m => m.Id == dbMapping.Id, context);
                    }
                }
            }

            // For each listed credential, an existing mapping with the same CredId and target
            // keeps its Id; for example CredId 5 stored as row 12 maps to Id 12, while CredId 7
            // with no row gets Id 0.
            return (from cred in dtoObject.Credentials
                    let existingId = Repository
                        .FindByAsNoTracking(
                            m => m.CredId == cred.CredId && m.ScanningTargetId == dtoObject.ScanningTargetId, context)
                        .FirstOrDefault()?.Id
                    select new IntuneScanningTargetCredential
                    {
                        CredId = cred.CredId,
                        ScanningTargetId = dtoObject.ScanningTargetId,
                        Priority = cred.Priority,
                        Id = existingId ?? 0,
                        CloudId = dtoObject.ScanningTargetCloudId
                    }).ToList();
        }
    }
}
