using System;
using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Sends the asset journal to the cloud platform and runs the initial push, unlink, unsync and
    /// resync of the installation.
    /// </summary>
    public interface IAssetJournalManager : IJobManager
    {
        void Process(CloudConfiguration cloudConfiguration, IDbContext dbContext, IKinesisServiceAgent kinesisServiceAgent = null);

        void DoInitialPush(CloudConfiguration cloudConfig);

        LecInitialPushProgress FinalizeInitialPush(CloudConfiguration cloudConfig, double retryAfterMinutes);

        LecRequest UnsyncInstallation(CloudConfiguration cloudConfig, Guid trackId);

        LecResyncInstallation ResyncInstallation(CloudConfiguration cloudConfig, Guid trackId);

        void UnlinkInstallationAndRemoveCloudConfiguration(CloudConfiguration cloudConfig);

        LecRequest UnlinkInstallationAndRemoveCloudConfigurationFromSqs(CloudConfiguration cloudConfig, bool removeData, string trackId);

        void RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(CloudConfiguration cloudConfig);

        void StopPushToCloud(CloudConfiguration cloudConfig, string stopPushToCloudReason);
    }
}
