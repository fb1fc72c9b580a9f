/*
 * Unlinks a server's installation from the cloud. It marks the server's cloud configuration as
 * deleted with the RemoveIfCloudManaged delete action, stores that through the repository, and
 * then asks the asset journal manager to unlink the installation and remove the configuration. It
 * returns true when there is nothing to unlink or when both steps finish, and false after logging
 * if either throws.
 */
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using System;

namespace PrineMex.LECServiceAgent.BL
{
    public class CloudUnlinkingManager : ICloudUnlinkingManager
    {
        private readonly IAssetJournalManager assetJournalManager;
        private readonly ICloudConfigurationRepository cloudConfigurationRepository;

        public CloudUnlinkingManager(IAssetJournalManager assetJournalManager, ICloudConfigurationRepository cloudConfigurationRepository)
        {
            this.assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            this.cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
        }

        /// <summary>Unlinks the installation of the given server and removes its cloud configuration.</summary>
        public bool Unlink(string serverName)
        {
            var cloudConfig = cloudConfigurationRepository.GetCloudConfiguration(null, serverName);

            // A server with no cloud configuration counts as already unlinked.
            if (cloudConfig == null)
                return true;

            try
            {
                cloudConfig.IsDeleted = true;
                cloudConfig.CloudConfigurationDeleteAction = CloudConfigurationDeleteAction.RemoveIfCloudManaged;

                // The flags are stored before the journal manager runs, so it receives a
                // configuration already marked as deleted.
                cloudConfigurationRepository.Update(cloudConfig, null);
                assetJournalManager.UnlinkInstallationAndRemoveCloudConfiguration(cloudConfig);

                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged with its innermost message and not rethrown, so callers
                // learn of the failure only from the false result.
                Logging.LogSection(LogSection.LecSync, LogLevel.Error, ex, $"Unable to unlink the Ralvorix Agent and Ralvorix Service from the Serveradapter because {ex.GetInnermostExceptionMessage()}");
            }

            return false;
        }
    }
}
