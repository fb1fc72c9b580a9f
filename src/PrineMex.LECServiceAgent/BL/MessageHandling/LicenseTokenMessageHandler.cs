/*
 * Stores a license token received in a message. It looks up the cloud configuration for this
 * server and passes it, together with the token, to the license manager. Only update messages are
 * processed; add, delete and action messages return one failed entry each. Before calling the
 * manager, the update checks that a configuration exists and that the token is not blank, and
 * reports each failed check with its own message. Cache invalidation and both mapping overloads
 * throw NotSupportedException, and the update path calls none of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using BLInterface = PrineMex.BL;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class LicenseTokenMessageHandler : MessageHandler<CloudConfiguration, LicenseTokenDto>
    {
        private readonly ILecLicenseManager _lecLicenseManager;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        /// <summary>
        /// Supplies ThisServer, the value used to pick which cloud configuration the token is
        /// written to.
        /// </summary>
        private readonly BLInterface.IScanConfig _scanConfig;
        /// <summary>
        /// Class name used as the source label in every result entry.
        /// </summary>
        protected readonly string TypeName = typeof(LicenseTokenMessageHandler).Name;

        #region Constructors
        public LicenseTokenMessageHandler(IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ILecLicenseManager lecLicenseManager, ICloudConfigurationRepository cloudConfigurationRepository, BLInterface.IScanConfig scanConfig, IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            this._lecLicenseManager = lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
            this._cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this._scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }
        #endregion

        #region Handle
        protected override List<LecMessageResult> HandleAdd(LicenseTokenDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            // With ?. a null DTO does not throw here; both ids are then passed as null.
            AddLecMessageResultEntry(OnPremToLecMessageAction.Add, param?.CloudId, param?.OnPremId.ToString(), result, TypeName, false, null);

            return result;
        }

        protected override List<LecMessageResult> HandleUpdate(LicenseTokenDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            try
            {
                CloudConfiguration cloudConfiguration;

                // The context is used only to read the configuration and is disposed before the
                // license manager is called, so the manager receives an object loaded by a context
                // that no longer exists.
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    cloudConfiguration = _cloudConfigurationRepository.GetCloudConfiguration(context, _scanConfig.ThisServer);
                    // The configuration check comes first: with no configuration and a blank
                    // token, the entry says "Cloud configuration is not found".
                    if (cloudConfiguration == null)
                    {
                        AddLecMessageResultEntry(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId.ToString(), result, TypeName, false, null, "Cloud configuration is not found");
                        return result;
                    }

                    // IsNullOrWhiteSpace catches null, empty and spaces-only tokens such as "   ",
                    // each giving a failed entry without an exception.
                    if (string.IsNullOrWhiteSpace(param.Token))
                    {
                        AddLecMessageResultEntry(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId.ToString(), result, TypeName, false, null, "Token is null or empty");
                        return result;
                    }
                }

                // No cache invalidation follows, since InvalidateCache throws for this handler;
                // the success entry is added only if this call returns.
                _lecLicenseManager.UpdateLicenseToken(cloudConfiguration, param.Token);

                AddLecMessageResultEntry(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId.ToString(), result, TypeName, true, null,
                    " Run license sync job after");
            }
            catch (Exception ex)
            {
                // A null DTO throws at its first member access above, and ?. here lets the catch
                // still record the failure without throwing again.
                AddLecMessageResultEntry(OnPremToLecMessageAction.Update, param?.CloudId, param?.OnPremId.ToString(), result, TypeName, false, ex);
            }
            return result;
        }

        protected override List<LecMessageResult> HandleDelete(LicenseTokenDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            // Delete is not processed; the reply is one failed entry without an exception.
            AddLecMessageResultEntry(OnPremToLecMessageAction.Delete, param?.CloudId, param?.OnPremId.ToString(), result, TypeName, false, null);

            return result;
        }

        protected override List<LecMessageResult> HandleAction(LicenseTokenDto param, IDbConnection dbConnection, string action)
        {
            var result = new List<LecMessageResult>();
            // Actions are not processed either, whatever the action name is.
            AddLecMessageResultEntry(OnPremToLecMessageAction.Action, param?.CloudId, param?.OnPremId.ToString(), result, TypeName, false, null);

            return result;
        }
        #endregion

        protected override void InvalidateCache(EntityFramework.Toolkit.IDbContext context)
        {
            // Throws for this handler; no method in it calls InvalidateCache.
            throw new NotSupportedException();
        }

        #region Mapping

        protected override List<CloudConfiguration> MapToDomainObject(LicenseTokenDto dtoObject, EntityFramework.Toolkit.IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // Not supported; the update passes the token straight to the license manager instead
            // of mapping the DTO.
            throw new NotSupportedException();
        }

        protected override CloudConfiguration MapToDomainObject(LicenseTokenDto dtoObject)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
