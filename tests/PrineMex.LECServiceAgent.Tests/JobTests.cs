using System;
using System.Linq;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.BL.Jobs;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.Utilities;
using PrineMex.Utilities.Sql;
using Xunit;

namespace PrineMex.LECServiceAgent.Tests
{
    public class JobTests
    {
        private static readonly DateTime Now = new DateTime(2024, 5, 1, 10, 0, 0);

        private static CloudConfiguration LinkedConfiguration() => new CloudConfiguration
        {
            EnablePushToCloud = true,
            ClientKey = Guid.NewGuid(),
            InstallKey = Guid.NewGuid(),
            ScanningServerName = "scan01"
        };

        private static IScanConfig ScanConfig()
        {
            var scanConfig = new Fake<IScanConfig>().Object;
            scanConfig.ThisServer = "scan01";
            return scanConfig;
        }

        private static ICloudConfigurationRepository Repository(CloudConfiguration config) =>
            new Fake<ICloudConfigurationRepository>().On("GetCloudConfiguration", a => config).Object;

        private static IDateTimeService Clock() => new Fake<IDateTimeService>().On("GetDatabaseDateTime", a => Now).On("GetServiceDateTime", a => Now).Object;

        private static Fake<ILecLicenseManager> License(LicenseTokenStatus status) =>
            new Fake<ILecLicenseManager>().On("FetchLicenseTokenStatus", a => status);

        [Fact]
        public void LecMessageHandlerJobDoesNotReadTheQueueWhileDisabled()
        {
            var sqs = new Fake<ISqsManager>();
            sqs.Object.IsJobExecuted = true;
            var commands = new Fake<ILecCommandManager>();

            new LecMessageHandlerJob(commands.Object, sqs.Object, Repository(LinkedConfiguration()), ScanConfig()).ExecuteJob();

            Assert.False(sqs.Object.IsJobExecuted);
            Assert.Equal(0, sqs.Count("GetQueueUrl"));
        }

        [Fact]
        public void ScanningQueueStatusJobSendsNothingWithoutAValidLicenceToken()
        {
            var manager = new Fake<IScanningQueueStatusManager>();
            manager.Object.IsEnabled = true;

            new ScanningQueueStatusJob(manager.Object, Repository(LinkedConfiguration()), License(LicenseTokenStatus.Expired).Object, ScanConfig()).ExecuteJob();

            Assert.True(manager.Object.IsJobExecuted);
            Assert.Equal(0, manager.Count("SendScanningQueueStatusToLec"));
        }

        [Fact]
        public void InstallationDataJobSendsFullDataFirstAndThenOnlyTheStatus()
        {
            var manager = new Fake<IInstallationDataManager>();
            manager.Object.IsEnabled = true;
            var job = new InstallationDataAndScanServerStatusJob(manager.Object, Repository(LinkedConfiguration()), Clock(), License(LicenseTokenStatus.Valid).Object, ScanConfig());

            job.ExecuteJob();
            job.ExecuteJob();

            var onlyStatus = manager.Calls.Where(c => c.Method == "SendInstallationDataToLec").Select(c => (bool)c.Args[1]).ToList();
            Assert.Equal(new[] { false, true }, onlyStatus);
        }

        [Fact]
        public void InitSendDataToLecJobSwitchesTheManagersForAPushedInstallation()
        {
            var config = LinkedConfiguration();
            config.IsInitialPushSuccessful = true;
            var journal = new Fake<IAssetJournalManager>();
            var sqs = new Fake<ISqsManager>();
            var refresh = new RefreshLicenseTokenManager();

            new InitSendDataToLecJob(Repository(config), journal.Object, ScanConfig(), new Fake<IScanningQueueStatusManager>().Object,
                new Fake<IInstallationDataManager>().Object, Clock(), new Fake<IAssetJournalTrackerBlackList>().Object, sqs.Object, refresh).ExecuteJob();

            Assert.True(journal.Object.IsEnabled);
            Assert.True(sqs.Object.IsEnabled);
            Assert.True(refresh.IsEnabled);
        }

        [Fact]
        public void EnablePushToCloudJobUnlinksADeletedConfiguration()
        {
            var config = LinkedConfiguration();
            config.IsDeleted = true;
            var journal = new Fake<IAssetJournalManager>();

            new EnablePushToCloudJob(journal.Object, Repository(config), ScanConfig(), Clock()).ExecuteJob();

            Assert.Equal(1, journal.Count("UnlinkInstallationAndRemoveCloudConfiguration"));
            Assert.Equal(0, journal.Count("DoInitialPush"));
        }

        [Fact]
        public void JobConfigurationOfAFullSqlServerIsNotSqlExpress()
        {
            var scanConfig = ScanConfig();
            scanConfig.ConnectionString = "Server=db01;Database=ralvorix";
            scanConfig.IsSqlServer = true;
            scanConfig.SqlServerEngine = SqlServerEngines.Standard;

            Assert.False(new ServiceIntegrationConfigurationFactory(scanConfig).Create(LinkedConfiguration()).IsSqlExpress);
        }

        [Fact]
        public void PushAssetDataToCloudJobProcessesTheJournalOfALicensedInstallation()
        {
            DB.Instance.IsSqlServer = true;
            var journal = new Fake<IAssetJournalManager>();
            journal.Object.IsEnabled = true;

            new PushAssetDataToCloudJob(Repository(LinkedConfiguration()), journal.Object, License(LicenseTokenStatus.Valid).Object,
                new Fake<IDbContextFactory>().Object, ScanConfig(), Clock(), new Fake<IDatabaseSqlServerManager>().Object).ExecuteJob();

            Assert.Equal(1, journal.Count("Process"));
        }

        [Fact]
        public void ManualRefreshLicenseTokenJobRefreshesOnlyWhenRequested()
        {
            var config = LinkedConfiguration();
            config.RefreshLicenseTokenStatus = RefreshTokenStatus.RefreshRequested;
            var license = new Fake<ILecLicenseManager>();

            new ManualRefreshLicenseTokenJob(license.Object, Repository(config), new Fake<IDbContextFactory>().Object, ScanConfig()).ExecuteJob();

            var request = Assert.Single(license.Calls, c => c.Method == "RequestNewLicenseToken");
            Assert.True((bool)request.Args[1]);
        }

        [Fact]
        public void RefreshExpiredLicenseTokenJobRequestsAFirstTokenWhenNoneIsStored()
        {
            var license = new Fake<ILecLicenseManager>().On("IsLicenseTokenEmptyOrAboutToExpire", a => true);
            var refresh = new RefreshLicenseTokenManager { IsEnabled = true };

            new RefreshExpiredLicenseTokenJob(license.Object, Repository(LinkedConfiguration()), new Fake<IDbContextFactory>().Object, Clock(),
                ScanConfig(), new Fake<ICloudApiManager>().Object, refresh).ExecuteJob();

            var request = Assert.Single(license.Calls, c => c.Method == "RequestNewLicenseToken");
            Assert.False((bool)request.Args[1]);
        }
    }
}
