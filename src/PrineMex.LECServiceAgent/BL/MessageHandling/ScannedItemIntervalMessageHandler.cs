/*
 * Applies inbound sync messages for scanned item interval settings. An update builds a fresh
 * domain object from the DTO and rejects an unknown interval type. A disabled interval is stored
 * as WaitDays -1, then the object is saved and the ScanOptions cache item refreshed. Add, Delete
 * and Action only record a result, using CfgCode as text for the identifier.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class ScannedItemIntervalMessageHandler : MessageHandler<ScannedItemInterval, ScannedItemIntervalDto>
    {
        private readonly IScannedItemIntervalRepository _scannedItemIntervalRepository;
        protected readonly string TypeName = typeof(ScannedItemIntervalMessageHandler).Name;

        public ScannedItemIntervalMessageHandler(IScannedItemIntervalRepository scannedItemIntervalRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            _scannedItemIntervalRepository = scannedItemIntervalRepository ?? throw new ArgumentNullException(nameof(scannedItemIntervalRepository));
        }

        protected override List<LecMessageResult> HandleAdd(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            // The null-conditional chain yields null for both cloud id and identifier when the DTO
            // itself is null.
            CreateResult(OnPremToLecMessageAction.Add, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString(), result, this.TypeName);
            return result;
        }
        protected override List<LecMessageResult> HandleUpdate(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection)
        {
            // Mapping and the Unknown check run outside the try, so a null DTO or an unknown type
            // throws to the caller instead of producing a failed result.
            var scannedItemInterval = this.MapToDomainObject(scannedItemIntervalDto);
            var results = new List<LecMessageResult>();
            if (scannedItemInterval.ScannedItemIntervalType == WaitTimeType.Unknown)
                throw new Exception("Cannot update with unknown enum");
            try
            {
                using (IDbContext context = base.DbContextFactory.Create(dbConnection, 50, Constants.ConsumerName))
                {
                    // A disabled interval overrides the DTO's WaitDays with -1; enabled intervals
                    // keep the sent value.
                    if (scannedItemIntervalDto.Enabled == false)
                        scannedItemInterval.WaitDays = -1;
                    _scannedItemIntervalRepository.UpdateAndSave(scannedItemInterval, context);
                    InvalidateCache(context);
                    // Here the first argument is the type's description and the identifier is the
                    // enum's numeric value as text. For example, an enum value of 3 is reported as
                    // "3".
                    CreateResult(OnPremToLecMessageAction.Update, scannedItemInterval.ScannedItemIntervalType.GetDescription(), ((int)scannedItemInterval.ScannedItemIntervalType).ToString(), results, this.TypeName, isSuccessful: true, customSuccessMessage: $"Updated scanned item to {scannedItemInterval.ScannedItemIntervalType.GetDescription()}");
                }
            }
            catch (Exception ex)
            {
                // Falls back to the DTO's own cloud id and CfgCode, since the failure may have
                // come from saving.
                CreateResult(OnPremToLecMessageAction.Update, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString(), results, this.TypeName, isSuccessful: false, ex: ex);
            }
            return results;
        }

        protected override List<LecMessageResult> HandleDelete(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            CreateResult(OnPremToLecMessageAction.Delete, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString(), result, this.TypeName);
            return result;

        }
        protected override List<LecMessageResult> HandleAction(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection, string action)
        {
            var result = new List<LecMessageResult>();
            CreateResult(OnPremToLecMessageAction.Action, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString(), result, this.TypeName);
            return result;
        }
        /// <summary>
        /// Refreshes the ScanOptions cache item in the same context used for the save.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            base.SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.ScanOptions);
        }

        protected override List<ScannedItemInterval> MapToDomainObject(ScannedItemIntervalDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A nonzero CfgCode always wins. Otherwise the type name is parsed case-insensitively, and
        /// a failed parse gives 0. Enum.TryParse also accepts numeric text, so "7" yields 7 even if
        /// no member has that value. Only WaitDays and Trackchanges are copied besides the type.
        /// </summary>
        protected override ScannedItemInterval MapToDomainObject(ScannedItemIntervalDto dtoObject)
        {
            WaitTimeType type;
            return new ScannedItemInterval()
            {
                ScannedItemIntervalType = (WaitTimeType)((dtoObject.CfgCode != 0) ? dtoObject.CfgCode : ((Enum.TryParse(dtoObject.ScannedItemIntervalType, true, out type)) ? (int)type : 0)),
                WaitDays = dtoObject.WaitDays,
                Trackchanges = dtoObject.Trackchanges
            };
        }
    }
}
