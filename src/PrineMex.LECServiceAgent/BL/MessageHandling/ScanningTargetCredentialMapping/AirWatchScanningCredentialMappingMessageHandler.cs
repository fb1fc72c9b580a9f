/*
 * Converts an incoming scanning-target credential DTO into AirWatch target-to-credential mapping
 * entities and plugs into a generic base handler through overrides. Most repositories go to the
 * base class, and this class keeps only the AirWatch target repository for its own lookups. The
 * context-taking MapToDomainObject resolves missing local ids from cloud ids, can delete mappings
 * no longer listed, and then builds one entity per listed credential. UpdateTargetWithCloudId
 * fills in a target's cloud id when it has none, and InvalidateCache flags the AirWatch credential
 * cache items for refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class AirWatchScanningCredentialMappingMessageHandler :
        ScanningTargetCredentialMessageHandler<AirWatchScanningTargetCredential, ScanningTargetCredentialDto>
    {
        /// <summary>
        /// Finds AirWatch targets by local id or by cloud id, all within the caller's context.
        /// </summary>
        private readonly IAirWatchScanningTargetRepository _scanningTargetRepository;

        public AirWatchScanningCredentialMappingMessageHandler(IAirWatchScanningTargetCredentialRepository repository,
                                                               IAirWatchScanningTargetRepository targetRepository,
                                                               ISystemCredentialRepository systemCredentialRepository,
                                                               IDbContextFactory dbContextFactory,
                                                               ISystemUpdateRepository systemUpdateRepository,
                                                               IAssetJournalRepository assetJournalRepository,
                                                               IDateTimeService dateTimeService,
                                                               ICloudConfigurationRepository cloudConfigurationRepository,
                                                               IRoundTripJobExecutorFactory jobExecutorFactory) :
            base(repository,
                 systemCredentialRepository,
                 dbContextFactory,
                 systemUpdateRepository,
                 assetJournalRepository,
                 dateTimeService,
                 cloudConfigurationRepository,
                 jobExecutorFactory)
        {

            // Only this dependency is null-checked here; the others go straight to the base
            // constructor.
            _scanningTargetRepository = targetRepository ?? throw new ArgumentNullException(nameof(targetRepository));
        }

        protected override void UpdateTargetWithCloudId(AirWatchScanningTargetCredential param, IDbContext context)
        {
            var scanningTarget = _scanningTargetRepository.FindById(param.ScanningTargetId, context);
            // A target that already has a cloud id keeps it, and a target that is not found is
            // skipped without error.
            if (scanningTarget != null && string.IsNullOrWhiteSpace(scanningTarget.CloudId))
            {
                scanningTarget.CloudId = param.CloudId;
                _scanningTargetRepository.UpdateAndSave(scanningTarget, context);
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Uses the base class's update repository in the same context, so the cache flag is
            // written with the caller's unit of work.
            SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.AirWatchScanningTargetCredential);
        }
        
        /// <summary>
        /// A ScanningTargetId of 0 means the local id is unknown, so the first target whose CloudId
        /// matches is used; if none matches, the id stays 0 and an exception follows.
        /// </summary>
        protected override List<AirWatchScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            //because AirWatchScanningTarget agent is interacting with LM nodes, ScanningTarget.ID might be null
            if (dtoObject.ScanningTargetId == 0)
                dtoObject.ScanningTargetId = _scanningTargetRepository.FindByAsNoTracking(x => x.CloudId == dtoObject.ScanningTargetCloudId, context).FirstOrDefault()?.Id ?? 0;

            //check if id has been found using the cloudId from the analytic API
            if (dtoObject.ScanningTargetId == 0)
                throw new Exception($"No Scanning Target Found For ID {dtoObject.ScanningTargetId} or CloudId {dtoObject.ScanningTargetCloudId}");

            // The DTO's credential items are changed in place, so the deletion and mapping steps
            // below compare resolved CredIds. The first unresolved cloud id throws, and items
            // resolved before it keep their new ids.
            foreach (var credentialItem in dtoObject.Credentials)
            {
                //because AirWatchScanningTarget agent is interacting with LM nodes, SystemCredential.ID might be null
                if (credentialItem.CredId == 0)
                {
                    credentialItem.CredId = SystemCredentialRepository.FirstOrDefault(x => x.CloudId == credentialItem.CloudId, context)?.Id ?? 0;

                    //check if id has been found using the cloudId from the analytic API
                    if (credentialItem.CredId == 0)
                        throw new Exception($"No System Credential Found For ID {credentialItem.CredId} or CloudId {credentialItem.CloudId}");
                }
            }

            //remove all items that are not in our new list of credentials
            if (updateWithDeleteExistingMappings)
            {
                // Check if a record exists in the database but is not associated with the new object, then remove it
                var existingMappings = Repository
                    .FindByAsNoTracking(x => x.ScanningTargetId == dtoObject.ScanningTargetId, context);

                // Removes each stored mapping whose CredId is absent from the DTO. For example,
                // stored credentials {1,2,3} and DTO credentials {2,4} remove the rows for 1 and
                // 3.
                foreach (var existingMapping in existingMappings)
                {
                    if(dtoObject.Credentials.All(x => x.CredId != existingMapping.CredId))
                        Repository.RemoveBy(x => x.Id == existingMapping.Id, context);
                }
            }

            //create new list of mappings
            var output = new List<AirWatchScanningTargetCredential>();

            foreach (var mapping in dtoObject.Credentials)
            {
                // Reuses the id of an existing row for the same credential and target, so that row
                // is updated rather than duplicated. For example, if credential 2 already has row
                // 17, its entity gets Id 17, while a new credential 4 falls back to dtoObject.Id.
                var id = Repository
                    .FindByAsNoTracking(x => x.CredId == mapping.CredId && x.ScanningTargetId == dtoObject.ScanningTargetId, context).FirstOrDefault()?.Id;
                // Every entity in the output gets the DTO's single CloudId, whichever credential
                // it maps.
                output.Add(new AirWatchScanningTargetCredential()
                {
                    CredId = mapping.CredId,
                    ScanningTargetId = dtoObject.ScanningTargetId,
                    Priority = mapping.Priority,
                    Id = id ?? dtoObject.Id,
                    CloudId = dtoObject.CloudId
                });
            }
            return output;
        }

        /// <summary>
        /// Mapping without a database context is not supported here, so callers must use the
        /// overload that takes a context.
        /// </summary>
        protected override AirWatchScanningTargetCredential MapToDomainObject(ScanningTargetCredentialDto dtoObject)
        {
            throw new NotSupportedException();
        }
    }
}
