/*
 * Turns an incoming scanning-target credential DTO into AWS scanning region credential records for
 * the shared base handler. The target region and each credential are resolved to database ids by
 * cloud id when they arrive as 0. When requested, mappings for the target that the DTO no longer
 * lists are removed. One domain object is then built per credential, carrying the id of a matching
 * existing mapping or 0. Overrides also fill a blank CloudId on the region and mark the system
 * credentials cache for update.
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
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
	public class AwsRegionScanningCredentialMappingMessageHandler
		: ScanningTargetCredentialMessageHandler<AwsScanningRegionCredential, ScanningTargetCredentialDto>
	{
		private readonly IAwsScanningRegionRepository scanningRegionRepository;

		public AwsRegionScanningCredentialMappingMessageHandler(
			IAwsScanningRegionCredentialRepository repository,
			IAwsScanningRegionRepository targetRepository,
			ISystemCredentialRepository systemCredentialRepository,
			IDbContextFactory dbContextFactory,
			ISystemUpdateRepository systemUpdateRepository,
			IAssetJournalRepository assetJournalRepository,
			IDateTimeService dateTimeService,
			ICloudConfigurationRepository cloudConfigurationRepository,
			IRoundTripJobExecutorFactory jobExecutorFactory
		)
			: base(
				repository,
				systemCredentialRepository,
				dbContextFactory,
				systemUpdateRepository,
				assetJournalRepository,
				dateTimeService,
				cloudConfigurationRepository,
				jobExecutorFactory
			)
		{
			// Only this repository is kept here; the remaining dependencies are passed to the base
			// handler.
			scanningRegionRepository = targetRepository ?? throw new ArgumentNullException(nameof(targetRepository));
		}

		/// <summary>
		/// Sets the CloudId of the scanning target from the credential mapping when the target has none yet.
		/// </summary>
		/// <param name="param"></param>
		/// <param name="context"></param>
		protected override void UpdateTargetWithCloudId(AwsScanningRegionCredential param, IDbContext context)
		{
			var data = scanningRegionRepository.FindById(param.ScanningTargetId, context);
			// A region that no longer exists is skipped without error.
			if (data != null)
			{
				// An existing cloud id is never overwritten; only a null, empty or whitespace
				// CloudId is filled.
				if (string.IsNullOrWhiteSpace(data.CloudId))
				{
					data.CloudId = param.CloudId;
					scanningRegionRepository.UpdateAndSave(data, context);
				}
			}
		}

		/// <summary>
		/// Invalidates the cache for the system credentials
		/// </summary>
		/// <param name="context"></param>
		protected override void InvalidateCache(IDbContext context)
		{
			SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.SystemCredentials);
		}

		/// <summary>
		/// Maps the dto object to domain, resolves the systemcredential and scanningtarget
		/// </summary>
		/// <param name="dtoObject"></param>
		/// <param name="context"></param>
		/// <param name="updateWithDeleteExistingMappings"></param>
		/// <returns></returns>
		protected override List<AwsScanningRegionCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject,
			IDbContext context, bool updateWithDeleteExistingMappings = false)
		{
			//fetch the scanningtarget id if not available
			if (dtoObject.ScanningTargetId == 0)
				dtoObject.ScanningTargetId =
					scanningRegionRepository.FindByAsNoTracking(s => s.CloudId == dtoObject.ScanningTargetCloudId, context).FirstOrDefault()?.Id ?? 0;

			// Reached when no region matched ScanningTargetCloudId, so the message always shows 0
			// for the id.
			if (dtoObject.ScanningTargetId == 0)
				throw new Exception(
					$"Could not resolve Cloud_Id for ScanningTargetId:{dtoObject.ScanningTargetId} or ScanningTargetCloudId:{dtoObject.ScanningTargetCloudId}");

			//fetch the systemcredential id if not available
			foreach (var credential in dtoObject.Credentials)
			{
				// Only credentials with CredId 0 are looked up by CloudId; nonzero ids are used as
				// given. The DTO entry is changed in place, so later loops see the resolved id.
				if (credential.CredId == 0)
				{
					credential.CredId = SystemCredentialRepository.FirstOrDefault(s =>
						s.CloudId == credential.CloudId, context)?.Id ?? 0;

					if (credential.CredId == 0)
					{
						throw new Exception($"Could not resolve system credential  for CredID:{credential.CredId} or CloudId: {credential.CloudId}");
					}
				}
			}

			if (updateWithDeleteExistingMappings)
			{
				var existingMappings =
					Repository.FindByAsNoTracking(s => s.ScanningTargetId == dtoObject.ScanningTargetId, context);

				foreach (var existingMapping in existingMappings)
				{
					// Example: stored mappings for credentials 3 and 5 and a DTO listing 5 and 7
					// remove only the mapping for 3.
					if (dtoObject.Credentials.All(s => s.CredId != existingMapping.CredId))
					{
						Repository.RemoveBy(s => s.Id == existingMapping.Id, context);
					}
				}
			}

			var mappedCredentials = new List<AwsScanningRegionCredential>();

			foreach (var credential in dtoObject.Credentials)
			{
				// An existing mapping for the same credential and target supplies its Id;
				// otherwise the new object keeps Id 0.
				var id = Repository.FindByAsNoTracking(s =>
						s.CredId == credential.CredId && s.ScanningTargetId == dtoObject.ScanningTargetId, context)
					?.FirstOrDefault()?.Id;

				// CloudId comes from the DTO itself, not from the individual credential entry.
				mappedCredentials.Add(new AwsScanningRegionCredential
				{
					CredId = credential.CredId,
					ScanningTargetId = dtoObject.ScanningTargetId,
					Priority = credential.Priority,
					Id = id ?? 0,
					CloudId = dtoObject.CloudId
				});
			}

			return mappedCredentials;
		}
	}
}
