/*
 * Processes update messages that map credentials to an Azure scanning target. Local IDs of zero
 * are resolved from cloud IDs, mappings for the target that the message no longer lists are
 * deleted, and one mapping is built per credential. HandleUpdate does all of this in one database
 * context: it saves each mapping, fills in the target's cloud ID if it is blank, invalidates the
 * mapping cache and records a result. Any exception becomes a failure result rather than
 * propagating.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.Utilities;
using EntityFramework.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public partial class AzureScanningCredentialMappingMessageHandler : ScanningTargetCredentialMessageHandler<AzureScanningTargetCredential, ScanningTargetCredentialDto>
    {
        /// <summary>
        /// Targets are looked up and updated through this repository, while the inherited
        /// Repository holds the credential mappings themselves.
        /// </summary>
        private readonly IAzureScanningTargetRepository scanningTargetRepository;

        public AzureScanningCredentialMappingMessageHandler(
            IAzureScanningTargetCredentialRepository repository,
            IAzureScanningTargetRepository targetRepository,
            IDbContextFactory dbContextFactory,
            ISystemCredentialRepository systemCredentialRepository,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) :
            base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Only this dependency is null-checked here; the others go straight to the base
            // constructor.
            scanningTargetRepository = targetRepository ?? throw new ArgumentNullException(nameof(targetRepository));
        }

        protected override List<LecMessageResult> HandleUpdate(ScanningTargetCredentialDto param, IDbConnection connection)
        {
            var results = new List<LecMessageResult>();
            try
            {
                // The same context is passed to every lookup, removal and save below, so all of
                // them share it until it is disposed.
                using (var context = DbContextFactory.Create(38, "LecServiceCoreEntities", "WebsiteService"))
                {
                    // Passing true makes the mapper delete existing mappings for the target that
                    // the message no longer lists.
                    var mappings = MapToDomainObject(param, context, true);
                    foreach(var item in mappings)
                    {
                        Repository.AddOrUpdateAndSave(item, context);

                        UpdateTargetWithCloudId(item, context);

                        InvalidateCache(context);

                        // Each saved mapping adds a success result with the same message cloud ID
                        // and ID, so three credentials yield three identical results and an empty
                        // credential list yields none.
                        AddResult(OnPremToLecMessageAction.AddOrUpdate, param.CloudId, GetIdValue(param).ToString(), results, TypeName, true);
                    }
                }
            }
            catch(Exception ex)
            {
                // An exception after some saves leaves their success results in the list, followed
                // by this single failure result.
                AddResult(OnPremToLecMessageAction.AddOrUpdate, param.CloudId, GetIdValue(param).ToString(), results, TypeName, false, ex);
            }
            return results;
        }

        protected override void UpdateTargetWithCloudId(AzureScanningTargetCredential param, IDbContext context)
        {
            var scanningTarget = scanningTargetRepository.FindById(param.ScanningTargetId, context);
            if (scanningTarget != null)
            {
                // A target's existing cloud ID is never overwritten; only a null or whitespace
                // value is replaced with the mapping's cloud ID.
                if(string.IsNullOrWhiteSpace(scanningTarget.CloudId))
                {
                    scanningTarget.CloudId = param.CloudId;
                    scanningTargetRepository.UpdateAndSave(scanningTarget, context);
                }
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.ScanningCredentialMappingCache);
        }

        protected override List<AzureScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            if(dtoObject.ScanningTargetId == 0)
            {
                // If no target has the given cloud ID, the ID stays 0 and the check below throws.
                dtoObject.ScanningTargetId = scanningTargetRepository.FindByAsNoTracking(x => x.CloudId == dtoObject.ScanningTargetCloudId, context)
                    .FirstOrDefault()?.Id ?? 0; 
            }
            if (dtoObject.ScanningTargetId == 0)
            {
                // At this point the ID in the message is always 0.
                throw new Exception($"Cannot process Azure scanning target mapping. Azure scanning target with ID {dtoObject.ScanningTargetId} and Cloud ID {dtoObject.ScanningTargetCloudId} not found ");
            }

            foreach (var dto in dtoObject.Credentials)
            {
                if (dto.CredId == 0)
                {
                    // Each credential is resolved by its cloud ID. The first one that cannot be
                    // found throws, and credentials resolved before it keep their updated IDs on
                    // the DTO.
                    dto.CredId = SystemCredentialRepository.FirstOrDefault(x => x.CloudId == dto.CloudId, context)?.Id ?? 0;
                    if (dto.CredId == 0)
                    {
                        throw new Exception($"Cannot process Azure scanning target mapping. Credential with ID {dto.CredId} and Cloud ID {dto.CloudId} not found ");
                    }
                }
            }

            if (updateWithDeleteExistingMappings)
            {
                var existingMappings = Repository.FindByAsNoTracking(x => x.ScanningTargetId == dtoObject.ScanningTargetId, context);
                foreach(var existingMapping in existingMappings)
                {
                    // This compares mapping IDs with the DTO's Id, not with CredId. For example,
                    // with existing mappings 5 and 7 and DTO credential IDs 5 and 0, mapping 7 is
                    // removed.
                    if(dtoObject.Credentials.All(y => y.Id != existingMapping.Id))
                    {
                        Repository.RemoveBy(x => x.Id == existingMapping.Id, context);
                    }
                }                
            }
            var mappings = new List<AzureScanningTargetCredential>();
            foreach (var dto in dtoObject.Credentials)
            {
                // A mapping that already exists for the same credential and target supplies its
                // ID, so the save updates that row instead of adding a duplicate; otherwise the
                // DTO's Id is used.
                var existing = Repository.FindByAsNoTracking(x => x.CredId == dto.CredId && x.ScanningTargetId == dtoObject.ScanningTargetId, context).FirstOrDefault()?.Id;
                mappings.Add(new AzureScanningTargetCredential()
                {
                    CredId = dto.CredId,
                    ScanningTargetId = dtoObject.ScanningTargetId,
                    Priority = dto.Priority,
                    Id = existing != null ? existing.Value : dto.Id,
                    CloudId = dtoObject.ScanningTargetCloudId,
                });
            }
            return mappings;
        }

        protected override AzureScanningTargetCredential MapToDomainObject(ScanningTargetCredentialDto dtoObject)
        {
            // Mapping always needs a context for its lookups, so only the overload that takes one
            // is supported.
            throw new NotSupportedException();
        }
    }
}
