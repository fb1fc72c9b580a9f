/*
 * Base for handlers whose entities and DTOs both carry a CloudId, adding lookups that resolve a
 * DTO to an existing row. Each lookup tries the on-premises id first and falls back to matching
 * CloudId, and throws when neither finds a row.
 */
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using System;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public abstract class CloudMessageHandler<T, TDto> : MessageHandler<T, TDto> where T : class, ICloud where TDto : class, ICloudDto
    {
        protected CloudMessageHandler(IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        /// <summary>
        /// Returns the T row for dto: with OnPremId 7 it tries FindById(7), and only if that yields
        /// null does it search by CloudId.
        /// </summary>
        protected T GetRelatedObject(TDto dto, IDbContext context, IRepositoryBase<T> repository)
        {
            T relatedObject = null;

            // Zero counts as no on-premises id, so FindById is skipped entirely.
            if (dto.OnPremId != 0)
            {
                relatedObject = repository.FindById(dto.OnPremId, context);
            }

            if (relatedObject == null)
            {
                relatedObject = repository.FirstOrDefault(t => t.CloudId == dto.CloudId, context);
            }

            if (relatedObject == null)
            {
                // The message carries both ids so a failed lookup shows which keys were tried.
                throw new Exception($"Could not find related object by onpremid {dto.OnPremId} and cloud id {dto.CloudId}");
            }

            return relatedObject;
        }

        /// <summary>
        /// Same two-step lookup, run against IAssetRepository, for callers whose DTO points at an
        /// Asset rather than at T.
        /// </summary>
        protected Asset GetRelatedAsset(TDto dto, IDbContext context, IAssetRepository repository)
        {
            Asset relatedObject = null;

            if (dto.OnPremId != 0)
            {
                relatedObject = repository.FindById(dto.OnPremId, context);
            }

            if (relatedObject == null)
            {
                relatedObject = repository.FirstOrDefault(t => t.CloudId == dto.CloudId, context);
            }

            if (relatedObject == null)
            {
                throw new Exception($"Could not find asset by onpremid {dto.OnPremId} and cloud id {dto.CloudId}");
            }

            return relatedObject;
        }
    }
}
