/*
 * Turns a scanning-target credential message for an Office 365 target into mapping rows, and
 * supplies the Office 365 specific steps that the generic base handler calls for each row.
 * MapToDomainObject works out the local target id and credential ids from their cloud ids when no
 * local id was sent. On update it also removes stale mappings, then builds one row per credential,
 * reusing the Id of a row that already links that pair. After the base handler stores a row,
 * UpdateTargetWithCloudId gives the target the row's CloudId if the target has none.
 * InvalidateCache then flags the Office 365 credential cache item.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities;
using EntityFramework.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.IDL.Lec;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class Office365ScanningCredentialMappingMessageHandler : ScanningTargetCredentialMessageHandler<Office365ScanningTargetCredential, ScanningTargetCredentialDto>
    {
        /// <summary>
        /// Used to find the target by id or cloud id and to write its CloudId back.
        /// </summary>
        private readonly IOffice365ScanningTargetRepository targetRepository;

        public Office365ScanningCredentialMappingMessageHandler(IOffice365ScanningTargetCredentialRepository repository, IOffice365ScanningTargetRepository targetRepository,
            IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, ISystemCredentialRepository systemCredentialRepository,
            IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Construction fails at once rather than on the first message that needs the target.
            this.targetRepository = targetRepository ?? throw new ArgumentNullException("IOffice365ScanningTargetRepository must be provided to Office365ScanningCredentialMappingMessageHandler.");
        }

        protected override void UpdateTargetWithCloudId(Office365ScanningTargetCredential param, IDbContext context)
        {
            Office365ScanningTarget office365ScanningTarget = ((IRepositoryBase<Office365ScanningTarget>)targetRepository).FindById(((ScanningTargetCredential<Office365ScanningTarget>)param).ScanningTargetId, context);
            // If no target has the mapping's ScanningTargetId, nothing is changed and no error is
            // raised.
            if (office365ScanningTarget != null)
            {
                // Only a blank or whitespace CloudId is filled, so a target that already has one
                // keeps it.
                if (string.IsNullOrWhiteSpace(((ScanningTarget)office365ScanningTarget).CloudId))
                {
                    ((ScanningTarget)office365ScanningTarget).CloudId = ((ScanningTargetCredential<Office365ScanningTarget>)param).CloudId;
                    ((IRepositoryBase<Office365ScanningTarget>)targetRepository).UpdateAndSave(office365ScanningTarget, context);
                }
            }
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Flags only the Office 365 credential cache item, using the caller's context.
            SystemUpdateRepository.UpdateCacheItems(context, new PrineMex.Domain.Enums.SystemUpdate[]
            {
                PrineMex.Domain.Enums.SystemUpdate.Office365ScanningTargetCredential
            });
        }

        protected override List<Office365ScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // A ScanningTargetId of 0 means the message carries only the target's cloud id. A
            // target with a matching CloudId supplies its Id, and no match leaves 0.
            if (dtoObject.ScanningTargetId == 0)
            {
                dtoObject.ScanningTargetId = ((ScanningTarget)targetRepository.FindByAsNoTracking(x => x.CloudId == dtoObject.ScanningTargetCloudId, context).FirstOrDefault())?.Id ?? 0;
            }

            if (dtoObject.ScanningTargetId == 0)
            {
                // At this point the reported target id is always 0, so the cloud id is the useful
                // part of the message.
                throw new Exception($"Could not find Office 365 Scanning Target \"{dtoObject.ScanningTargetId}\" that was sent with Cloud Id \"{dtoObject.ScanningTargetCloudId}\"");
            }

            foreach (var cred in dtoObject.Credentials)
            {
                // Each credential with CredId 0 is resolved through its CloudId in the same way.
                // One unknown credential throws, which fails the whole message in the base handler
                // before any row is stored.
                if (cred.CredId == 0)
                {
                    cred.CredId = SystemCredentialRepository.FirstOrDefault(x => x.CloudId == cred.CloudId, context)?.Id ?? 0;
                    if (cred.CredId == 0)
                    {
                        throw new Exception($"Could not find System Credential \"{cred.CredId}\" that was sent with Cloud Id \"{cred.CloudId}\"");
                    }
                }
            }

            // Only the update path asks for this. Each stored mapping for the target whose CredId is
            // not among the message's CredId values is removed before the new set is returned.
            if (updateWithDeleteExistingMappings)
            {
                foreach (var scanTargetCredential in ((IRepositoryBase<Office365ScanningTargetCredential>)Repository).FindByAsNoTracking(x => x.ScanningTargetId == dtoObject.ScanningTargetId, context))
                {
                    // All returns true on an empty list, so an update whose message has no
                    // credentials removes every stored mapping of the target.
                    if (dtoObject.Credentials.All(x => x.CredId != scanTargetCredential.CredId))
                    {
                        ((IRepositoryBase<Office365ScanningTargetCredential>)Repository).RemoveBy(x => x.Id == scanTargetCredential.Id, context);
                    }
                }
            }

            List<Office365ScanningTargetCredential> objects = new List<Office365ScanningTargetCredential>();
            foreach (var cred in dtoObject.Credentials)
            {
                // Looks up an existing row for the same credential and target. Example: if target
                // 5 and credential 12 are stored as row 40, the new row gets Id 40. An unstored
                // credential 13 gets dtoObject.Id instead.
                var existingDomainObject = ((IRepositoryBase<Office365ScanningTargetCredential>)Repository).FindByAsNoTracking(x => x.CredId == cred.CredId && x.ScanningTargetId == dtoObject.ScanningTargetId, context).FirstOrDefault();
                // Every row carries the message's CloudId rather than a per-credential value, and
                // this is what UpdateTargetWithCloudId later copies onto the target.
                objects.Add(new Office365ScanningTargetCredential
                {
                    CredId = cred.CredId,
                    ScanningTargetId = dtoObject.ScanningTargetId,
                    Priority = cred.Priority,
                    Id = existingDomainObject?.Id ?? dtoObject.Id,
                    CloudId = dtoObject.CloudId
                });
            }

            // An empty credential list gives an empty result, so the base handler stores nothing
            // and records no result.
            return objects;
        }
    }
}
