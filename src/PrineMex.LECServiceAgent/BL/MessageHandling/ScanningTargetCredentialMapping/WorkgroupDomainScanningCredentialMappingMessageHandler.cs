/*
 * Turns an incoming workgroup or domain credential payload for one domain name into
 * DomainCredential rows, filling in steps of the generic ScanningTargetCredentialMessageHandler
 * base with the repositories it receives. Mapping first resolves each credential's local id from
 * its CloudId through the system credential repository. It can then drop stored mappings for the
 * domain that the payload no longer lists. Last, it reuses an existing row id for each credential
 * and domain pair and carries the priority across. Cache invalidation marks scan targets as
 * changed.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IDL;
using PrineMex.IDL.Lec;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class WorkgroupDomainScanningCredentialMappingMessageHandler : ScanningTargetCredentialMessageHandler<DomainCredential, DomainCredentialDto>
    {
        public WorkgroupDomainScanningCredentialMappingMessageHandler(IDomainCredentialRepository repository, IDbContextFactory dbContextFactory, ISystemCredentialRepository systemCredentialRepository, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        /// <summary>
        /// Left empty: nothing is written back to a DomainCredential row for its cloud id.
        /// </summary>
        protected override void UpdateTargetWithCloudId(DomainCredential param, IDbContext context)
        {
            //do nothing
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Update scan targets.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.ScanTargets);
        }

        /// <summary>
        /// Changes the payload's credentials in place by setting CredId before building the result,
        /// so the id lookup in the final projection sees resolved CredId values.
        /// </summary>
        protected override List<DomainCredential> MapToDomainObject(DomainCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // set the payload ids (we did not have the local id's in the payload itself)
            foreach (var credential in dtoObject.Credentials)
            {
                // A CredId of 0 means no local id arrived with the credential; a nonzero CredId is
                // kept as is and not looked up.
                if (credential.CredId == 0)
                {
                    // No system credential with a matching CloudId gives null, which the ?? turns
                    // back into 0.
                    credential.CredId = SystemCredentialRepository.FirstOrDefault(x => x.CloudId == credential.CloudId, context)?.Id ?? 0;
                    if (credential.CredId == 0)
                    {
                        // One unmatched credential aborts the whole call, so nothing is removed or
                        // returned for this payload.
                        throw new Exception($"Unable to map CloudId: {credential.CredId} with local CloudId: {credential.CloudId}.");
                    }
                }
            }

            if (updateWithDeleteExistingMappings)
            {
                // remove the existing mappings which are no longer existing in the payload
                // so we delete all the mappings which has a similar DomainName, but incremental id is not present in the payload
                foreach (var existingDomainMapping in Repository.FindByAsNoTracking(x => x.DomainName == dtoObject.DomainName, context))
                {
                    // A stored mapping for the domain is kept only if some payload credential has
                    // the same Id, compared with Id and not CredId; for example, stored Ids 2 and
                    // 3 against payload Id 3 remove 2.
                    if (dtoObject.Credentials.All(x => x.Id != existingDomainMapping.Id))
                    {
                        Repository.RemoveBy(x => x.Id == existingDomainMapping.Id, context);
                    }
                }
            }

            // map the dto object to the domain object model
            return dtoObject.Credentials.Select(s =>
            {
                // Reuses the Id of a stored row with the same CredId and DomainName, else falls
                // back to the DTO's own Id; Priority is copied from each payload credential.
                return new DomainCredential()
                {
                    CredId = s.CredId,
                    DomainName = dtoObject.DomainName,
                    Id = Repository.FindByAsNoTracking(x => x.CredId == s.CredId && x.DomainName == dtoObject.DomainName, context)?.FirstOrDefault()?.Id
                        ?? dtoObject.Id,
                    Priority = s.Priority,
                };
            }).ToList();
        }
    }
}
