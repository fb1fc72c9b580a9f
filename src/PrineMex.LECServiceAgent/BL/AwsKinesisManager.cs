using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using Amazon.Kinesis;
using Amazon.Kinesis.Model;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// Connects Kinesis service agents to the installation's stream (appSettings AwsKinesisStreamName,
    /// AwsKinesisAccessKey, AwsKinesisSecretKey, optional AwsKinesisRoleArn and AwsKinesisServiceUrl, region
    /// AwsRegion) and sends journal records in packets of LecPacketSizeInBytes. Without a stream or keys no
    /// agent is made (null).
    /// </summary>
    public class AwsKinesisManager : IAwsKinesisManager
    {
        private readonly IKinesisServiceAgentFactory _kinesisServiceAgentFactory;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        private readonly IDbContextFactory _dbContextFactory;

        public AwsKinesisManager(IKinesisServiceAgentFactory kinesisServiceAgentFactory, ICloudConfigurationRepository cloudConfigurationRepository, IDbContextFactory dbContextFactory)
        {
            _kinesisServiceAgentFactory = kinesisServiceAgentFactory ?? throw new ArgumentNullException(nameof(kinesisServiceAgentFactory));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        public IKinesisServiceAgent GetKinesisServiceAgent()
        {
            using (var context = _dbContextFactory.Create())
                return CreateKinesisServiceAgent(_cloudConfigurationRepository.GetCloudConfiguration(context));
        }

        public IKinesisServiceAgent CreateKinesisServiceAgent(CloudConfiguration cloudConfiguration)
        {
            var streamName = ConfigurationManager.AppSettings["AwsKinesisStreamName"];
            var accessKey = ConfigurationManager.AppSettings["AwsKinesisAccessKey"];
            var secretKey = ConfigurationManager.AppSettings["AwsKinesisSecretKey"];
            if (cloudConfiguration == null || string.IsNullOrWhiteSpace(streamName) || string.IsNullOrWhiteSpace(accessKey) || string.IsNullOrWhiteSpace(secretKey))
            {
                Logging.LogSection(LogSection.KinesisServiceAgent, LogLevel.Debug, "No Kinesis stream or keys configured, nothing is sent");
                return null;
            }

            var kinesisConfig = new AmazonKinesisConfig();
            var serviceUrl = ConfigurationManager.AppSettings["AwsKinesisServiceUrl"];
            if (!string.IsNullOrWhiteSpace(serviceUrl))
                kinesisConfig.ServiceURL = serviceUrl;

            var agent = _kinesisServiceAgentFactory.Create();
            agent.Connect(streamName, AwsSettings.AwsRegion, accessKey.StringToSecureString(), secretKey.StringToSecureString(),
                ConfigurationManager.AppSettings["AwsKinesisRoleArn"], cloudConfiguration.InstallKey?.ToString() ?? cloudConfiguration.ScanningServerName, kinesisConfig);
            return agent;
        }

        public Task<List<PutRecordsResponse>> PrepareAwsRequestsAsync(IKinesisServiceAgent kinesisServiceAgent, Guid installKey, Guid clientKey,
            IList<LecObject> records, string lsServiceVersion, string lsSchemaVersion, string logPath)
        {
            return kinesisServiceAgent.SendAssetJournalBatchToAwsRequestAsync(clientKey, installKey, records, LecSettings.LecPacketSizeInBytes, lsServiceVersion, lsSchemaVersion, logPath);
        }

        public void SendDataToLec(IList<LecObject> records, CloudConfiguration cloudConfiguration, string lsServiceVersion, string lsSchemaVersion)
        {
            using (var agent = CreateKinesisServiceAgent(cloudConfiguration))
            {
                if (agent == null || !cloudConfiguration.InstallKey.HasValue || !cloudConfiguration.ClientKey.HasValue)
                    return;
                PrepareAwsRequestsAsync(agent, cloudConfiguration.InstallKey.Value, cloudConfiguration.ClientKey.Value, records, lsServiceVersion, lsSchemaVersion, string.Empty).GetAwaiter().GetResult();
            }
        }
    }
}
