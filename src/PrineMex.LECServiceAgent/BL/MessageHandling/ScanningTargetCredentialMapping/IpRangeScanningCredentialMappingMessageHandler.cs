/*
 * Turns an IP-range target credential message into a list of mapping entities, one per credential
 * listed in the DTO. Missing local ids for the target and for each credential are first resolved
 * from their cloud ids, and the method fails if any cannot be found. When asked, stored mappings
 * for the target whose credential is no longer listed are removed before the new list is built.
 * The other overrides copy a cloud id onto the target and mark the ranges-mapping cache item as
 * updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class IpRangeScanningCredentialMappingMessageHandler :
        ScanningTargetCredentialMessageHandler<IpRangeScanningTargetCredential, ScanningTargetCredentialDto>
    {
        /// <summary>
        /// Used both to resolve a target id from its cloud id and to write a cloud id back onto the
        /// target.
        /// </summary>
        private readonly IIpRangeScanningTargetRepository scanningTargetRepository;

        public IpRangeScanningCredentialMappingMessageHandler(
            IIpRangeScanningTargetCredentialRepository ipRangeScanningTargetCredentialRepository,
            IIpRangeScanningTargetRepository targetRepository,
            ISystemCredentialRepository systemCredentialRepository,
            IDbContextFactory dbContextFactory,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService datetimeService,
            ISystemUpdateRepository systemUpdateRepository,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) :
            base(ipRangeScanningTargetCredentialRepository,
                systemCredentialRepository,
                dbContextFactory,
                systemUpdateRepository,
                assetJournalRepository,
                datetimeService,
                cloudConfigurationRepository,
                jobExecutorFactory)
        {
            // Only this dependency is null-checked here; the rest go straight to the base
            // constructor.
            scanningTargetRepository = targetRepository ?? throw new ArgumentNullException(nameof(targetRepository));
        }

        /// <summary>
        /// The target gets the mapping's cloud id only if it exists and has a blank cloud id, so a
        /// set cloud id is never overwritten and a missing target is skipped without error.
        /// </summary>
        protected override void UpdateTargetWithCloudId(IpRangeScanningTargetCredential param, IDbContext context)
        {
            var target = scanningTargetRepository.FindById(param.ScanningTargetId, context);

            if (target != null && string.IsNullOrWhiteSpace(target.CloudId))
            {
                target.CloudId = param.CloudId;
                scanningTargetRepository.UpdateAndSave(target, context);
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Only the ScanningRangesMapping item is recorded, through the base class's system
            // update repository.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { SystemUpdate.ScanningRangesMapping });
        }

        protected override List<IpRangeScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject,
            IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            #region Assign the correct IDs

            // A zero id means only the cloud id is known, and the first target with that cloud id
            // supplies the id. When nothing matches, the id stays 0, and the DTO itself is
            // changed.
            if (dtoObject.ScanningTargetId == 0)
            {
                dtoObject.ScanningTargetId = scanningTargetRepository.FindByAsNoTracking(x => x.CloudId == dtoObject.ScanningTargetCloudId, context).FirstOrDefault()?.Id ?? 0;
            }

            if (dtoObject.ScanningTargetId == 0)
            {
                // Reached only when neither id resolves, so the message always shows id 0.
                throw new Exception(
                    $"Target with id '{dtoObject.ScanningTargetId}' and cloud id '{dtoObject.ScanningTargetCloudId}' does not exist locally.");
            }

            foreach (var credential in dtoObject.Credentials)
            {
                if (credential.CredId == 0)
                {
                    // Each credential with a zero id is resolved in place in the DTO, so later
                    // steps see the local ids. The first one that fails throws, and the
                    // credentials before it stay changed.
                    credential.CredId = SystemCredentialRepository.FirstOrDefault(x => x.CloudId == credential.CloudId, context)?.Id ?? 0;
                    if (credential.CredId == 0)
                    {
                        throw new Exception(
                            $"Credential with id '{credential.CredId}' and cloud id '{credential.CloudId}' does not exist locally.");
                    }
                }
            }

            #endregion

            #region remove the existing credential mappings of the scanning target if specified

            if (updateWithDeleteExistingMappings)
            {
                //Remove the existing records that are not listed anymore
                var existingMappings =
                    Repository.FindByAsNoTracking(x => x.ScanningTargetId == dtoObject.ScanningTargetId, context);

                foreach (var existingMap in existingMappings)
                {
                    // For example, if mappings are stored for credentials 3 and 5 and the DTO
                    // lists 5 and 7, the mapping for 3 is removed. If the list is empty, All is
                    // true and every mapping for the target is removed.
                    if (dtoObject.Credentials.All(cred => cred.CredId != existingMap.CredId))
                    {
                        Repository.RemoveBy(x => x.Id == existingMap.Id, context);
                    }
                }

            }
            #endregion

            #region mapping the target credential with the existing scanning targets

            var resultList = new List<IpRangeScanningTargetCredential>();
            foreach (var credential in dtoObject.Credentials)
            {
                // An existing mapping for the same credential and target gives its id, so that row
                // is reused; otherwise the DTO's own id is used.
                var oldId = Repository.FindByAsNoTracking(
                    x => x.CredId == credential.CredId && x.ScanningTargetId == dtoObject.ScanningTargetId, context).FirstOrDefault()?.Id;

                resultList.Add(new IpRangeScanningTargetCredential
                {
                    CredId = credential.CredId,
                    ScanningTargetId = dtoObject.ScanningTargetId,
                    Priority = credential.Priority,
                    Id = oldId ?? dtoObject.Id,
                    CloudId = dtoObject.CloudId
                });
            }

            #endregion

            // The entries follow the DTO's credential order, and the list is empty when no
            // credentials are listed.
            return resultList;
        }
    }
}
