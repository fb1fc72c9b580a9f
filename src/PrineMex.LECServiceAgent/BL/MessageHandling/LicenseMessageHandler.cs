/*
 * Handles system configuration messages, of which only two kinds do work. An update writes a new
 * license key into the first stored system configuration row, and two named actions switch three
 * processing managers off or on together. Add and delete messages are not processed and return one
 * failed entry each. The update reads the row, clears the recognition configuration, saves the
 * changed row and marks the system configuration cache items; an exception anywhere in it becomes
 * a failed entry. Both mapping overloads throw, because no handler here maps a DTO to a domain
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SystemConfig = PrineMex.Domain.SystemConfig;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class LicenseMessageHandler : MessageHandler<SystemConfig, SystemConfigDto>
    {
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly IAssetJournalManager _assetJournalManager;
        private readonly IInstallationDataManager _installationDataManager;
        /// <summary>
        /// The managers in this and the neighbouring fields are changed only through their
        /// IsEnabled flags; the actions that set them never open a database context.
        /// </summary>
        private readonly IScanningQueueStatusManager _scanningQueueStatusManager;
        private readonly IRecognitionConfigurationRepository _recognitionConfigurationRepository;
        /// <summary>
        /// Class name used as the source label; the two actions append their method name to it.
        /// </summary>
        protected readonly string TypeName = typeof(LicenseMessageHandler).Name;

        #region Constructors
        public LicenseMessageHandler(ISystemConfigRepository systemConfigRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, IAssetJournalManager assetJournalManager, IInstallationDataManager installationDataManager, IScanningQueueStatusManager scanningQueueStatusManager, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IRecognitionConfigurationRepository recognitionConfigurationRepository)
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            _systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
            _assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            _installationDataManager = installationDataManager ?? throw new ArgumentNullException(nameof(installationDataManager));
            _scanningQueueStatusManager = scanningQueueStatusManager ?? throw new ArgumentNullException(nameof(scanningQueueStatusManager));
            _recognitionConfigurationRepository = recognitionConfigurationRepository ?? throw new ArgumentNullException(nameof(recognitionConfigurationRepository));
        }
        #endregion

        #region Handle
        protected override List<LecMessageResult> HandleAdd(SystemConfigDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            // System configuration is not added through this path; the reply is one failed entry
            // without an exception.
            AddLecMessageResultEntry(OnPremToLecMessageAction.Add, param.CloudId, param.OnPremId.ToString(), result, TypeName, false, null);

            return result;
        }

        protected override List<LecMessageResult> HandleUpdate(SystemConfigDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            try
            {
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    // The row is read without tracking and only the first one is taken; that same
                    // object is later handed to UpdateAndSave.
                    var systemConfig = _systemConfigRepository.GetAllAsNoTracking(context).FirstOrDefault();

                    // With no configuration row nothing is changed and the returned list is empty,
                    // holding neither a success entry nor a failure entry.
                    if (systemConfig != null)
                    {
                        systemConfig.Licensekey = param.LicenseKey;

                        //To reduce the chance of getting an error: "Could not load file or assembly" we also delete the recognition configuration
                        _recognitionConfigurationRepository.RemoveAllAndSave(context);

                        // The recognition removal above runs first, so if this update throws, that
                        // removal is not undone here and the catch records only an update failure.
                        _systemConfigRepository.UpdateAndSave(systemConfig, context);

                        InvalidateCache(context);
                        // The success entry carries empty CloudId and OnPremId values plus the
                        // trailing message; the failure path below uses the DTO's ids instead.
                        AddLecMessageResultEntry(OnPremToLecMessageAction.Update, string.Empty, string.Empty, result, TypeName, true, null, " Run license sync job after");
                    }
                }
            }
            catch (Exception ex)
            {
                // OnPremId is read with ?. here, so a null OnPremId yields a null id string
                // instead of a second exception inside the catch.
                AddLecMessageResultEntry(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId?.ToString(), result, TypeName, false, ex);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleDelete(SystemConfigDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            // Delete is likewise not processed and returns one failed entry without an exception.
            AddLecMessageResultEntry(OnPremToLecMessageAction.Delete, param.CloudId, param.OnPremId.ToString(), result, TypeName, false, null);

            return result;
        }

        protected override List<LecMessageResult> HandleAction(SystemConfigDto param, IDbConnection dbConnection, string action)
        {
            var result = new List<LecMessageResult>();

            // Action names must match exactly, including case. Any other name, null included,
            // matches no case and returns the empty list without an entry.
            switch (action)
            {
                case "DisableInstallDataProcessing":
                    result = DisableInstallDataProcessing(param);
                    break;
                case "EnableInstallDataProcessing":
                    result = EnableInstallDataProcessing(param);
                    break;
            }

            return result;
        }

        private List<LecMessageResult> DisableInstallDataProcessing(SystemConfigDto param)
        {
            List<LecMessageResult> result = new List<LecMessageResult>();

            try
            {
                // Flags are set in the order scanning queue, asset journal, installation data. If
                // one setter throws, the flags set before it keep their new value and a failed
                // entry is returned.
                _scanningQueueStatusManager.IsEnabled = false;
                _assetJournalManager.IsEnabled = false;
                _installationDataManager.IsEnabled = false;

                // The source label becomes "LicenseMessageHandler.DisableInstallDataProcessing",
                // which distinguishes this entry from those of the other handlers.
                AddLecMessageResultEntry(OnPremToLecMessageAction.Action, param.CloudId, param.OnPremId?.ToString(), result, TypeName + ".DisableInstallDataProcessing", true, null);
            }
            catch (Exception ex)
            {
                AddLecMessageResultEntry(OnPremToLecMessageAction.Action, param.CloudId, param.OnPremId?.ToString(), result, TypeName + ".DisableInstallDataProcessing", false, ex);
            }

            return result;
        }

        private List<LecMessageResult> EnableInstallDataProcessing(SystemConfigDto param)
        {
            List<LecMessageResult> result = new List<LecMessageResult>();

            try
            {
                // Mirror of the disable action: it sets the same three flags to true in the same
                // order and has the same partial-change behaviour on an exception.
                _scanningQueueStatusManager.IsEnabled = true;
                _assetJournalManager.IsEnabled = true;
                _installationDataManager.IsEnabled = true;

                AddLecMessageResultEntry(OnPremToLecMessageAction.Action, param.CloudId, param.OnPremId?.ToString(), result, TypeName + ".EnableInstallDataProcessing", true, null);
            }
            catch (Exception ex)
            {
                AddLecMessageResultEntry(OnPremToLecMessageAction.Action, param.CloudId, param.OnPremId?.ToString(), result, TypeName + ".EnableInstallDataProcessing", false, ex);
            }

            return result;
        }

        #endregion

        protected override void InvalidateCache(EntityFramework.Toolkit.IDbContext context)
        {
            // Marks the SystemConfig cache items; the update calls it only after the configuration
            // save has returned.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.SystemConfig);
        }

        #region Mapping

        protected override List<SystemConfig> MapToDomainObject(SystemConfigDto dtoObject, EntityFramework.Toolkit.IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // Not supported; the update edits the loaded row directly instead of mapping the DTO.
            throw new NotSupportedException();
        }

        protected override SystemConfig MapToDomainObject(SystemConfigDto dtoObject)
        {
            // Also not supported, for the same reason; add and delete reply with failed entries
            // without mapping.
            throw new NotSupportedException();
        }
        #endregion
    }
}
