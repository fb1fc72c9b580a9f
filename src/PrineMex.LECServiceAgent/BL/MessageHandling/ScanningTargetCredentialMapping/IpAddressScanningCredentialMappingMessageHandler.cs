/*
 * Turns an incoming IP-address credential DTO into domain mapping rows for the generic
 * scanning-target credential handler. It first resolves any missing credential ids by cloud id.
 * When asked, it then removes stale mappings for the same IP. Finally it builds one row per DTO
 * credential, reusing an existing row id when one matches. Cache invalidation marks the IP bulk
 * credential system update.
 */
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargetCredentials;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class IpAddressScanningCredentialMappingMessageHandler : ScanningTargetCredentialMessageHandler<UniqueIPCredential, UniqueIpCredentialDto>
    {
        public IpAddressScanningCredentialMappingMessageHandler(
            IUniqueIpCredentialRepository repository,
            ISystemCredentialRepository systemCredentialRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) :
            base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        /// <summary>
        /// Marks the IP-address bulk credential entry so that cached data built from these mappings
        /// is refreshed.
        /// </summary>
        protected override void InvalidateCache(IDbContext context) => SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IPAdressBulkCredentials);

        protected override List<UniqueIPCredential> MapToDomainObject(UniqueIpCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // Credential ids are resolved before any deletion below, so an unresolvable credential
            // throws before this method removes any existing mapping.
            foreach (var item in dtoObject.Credentials)
            {
                // Works on existing TargetCredential only
                if (item.CredId == 0)
                {
                    // last resort to fetch credential
                    item.CredId = SystemCredentialRepository.FirstOrDefault(a => a.CloudId == item.CloudId, context)?.Id ?? 0;
                    if (item.CredId == 0)
                    {
                        // CredId is always 0 at this point, so the message shows id 0 and the
                        // CloudId is the useful detail.
                        throw new Exception($"Credential with id {item.CredId} not found in ScanningTargetCredentials. CloudId:{item.CloudId}");
                    }
                }
            }
            if (updateWithDeleteExistingMappings)
            {
                var existingMapping = Repository.FindByAsNoTracking(a => a.IpAddress == dtoObject.IpAddress, context);
                foreach (var existingTargetCredential in existingMapping)
                {
                    // remove existing credentials after bulk-upload of new one:
                    if (dtoObject.Credentials.All(item => item.Id != existingTargetCredential.Id))
                    {
                        Repository.RemoveBy(a => a.Id == existingTargetCredential.Id, context);
                    }
                }
            }
            List<UniqueIPCredential> collectionToInsert = new List<UniqueIPCredential>();
            foreach (var item in dtoObject.Credentials)
            {
                // Looks up a row with the same credential and IP. If credential 12 is already
                // mapped to this IP as row 40, the new row gets Id 40; otherwise it gets
                // dtoObject.Id, so several unmatched credentials share that id.
                int? existingId = Repository.FindByAsNoTracking(a => a.CredId == item.CredId && a.IpAddress == dtoObject.IpAddress, context).FirstOrDefault()?.Id;
                collectionToInsert.Add(new UniqueIPCredential
                {
                    CredId = item.CredId,
                    IpAddress = dtoObject.IpAddress,
                    Priority = item.Priority,
                    Id = (int)(existingId != null ? existingId : dtoObject.Id),
                    CloudId = dtoObject.CloudId
                });
            }

            return collectionToInsert;
        }

        /// <summary>
        /// Builds an empty expression and discards it, so IP mappings get no cloud-id update here.
        /// </summary>
        protected override void UpdateTargetWithCloudId(UniqueIPCredential param, IDbContext context) => System.Linq.Expressions.Expression.Empty();
    }
}
