/*
 * Each run of this job, on the ten-second interval given to the base class, fetches the pending
 * messages from this location's AWS SQS queue and hands them on for handling. ExecuteJob first
 * checks the SQS manager's enabled flag and records on that manager whether the run went ahead. It
 * then loads this server's cloud configuration, builds the queue name, and takes the endpoint and
 * credentials from the remote configuration cache, falling back to AwsSettings. The SQS manager
 * resolves the queue URL and receives the messages, and the command manager gets the response
 * together with the same client and queue URL.
 */
using Amazon.SQS;
using Amazon.SQS.Model;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL;
using PrineMex.DL.Lec;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using LecSettings = PrineMex.LECServiceAgent.BL.LecSettings;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Handles the messages received on the queue for this location.
    /// </summary>
    public class LecMessageHandlerJob : LecJob
    {
        #region Constructors

        /// <summary>
        /// Public constructor with injected dependencies.
        /// </summary>
        public LecMessageHandlerJob(ILecCommandManager lecCommandManager,
            ISqsManager sqsManager,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IScanConfig scanConfig)
            : base(TimeSpan.FromSeconds(10))
        {
            _lecCommandManager = lecCommandManager ?? throw new ArgumentNullException(nameof(lecCommandManager));
            _sqsManager = sqsManager ?? throw new ArgumentNullException(nameof(sqsManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
        }

        #endregion

        #region Base (Abstract) Class Members

        /// <summary>
        /// Processes all the messages received on the AWS SQS queue.
        /// </summary>
        public override void ExecuteJob()
        {
            if (!_sqsManager.IsEnabled)
            {
                // Marks this run as skipped on the shared manager, so its IsJobExecuted reflects
                // only the most recent run.
                _sqsManager.IsJobExecuted = false;
                return;
            }

            _sqsManager.IsJobExecuted = true;

            CloudConfiguration cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(serverName: _scanConfig.ThisServer);
            // Without both client credentials the run ends here with no log entry, and no queue is
            // contacted.
            if (cloudConfig == null || string.IsNullOrWhiteSpace(cloudConfig.ClientId) || string.IsNullOrWhiteSpace(cloudConfig.ClientSecret))
            {
                return;
            }

            // The lowercased environment name is prefixed to the configured queue name, so
            // environment Test and QueueName q1 give "testq1".
            string queue = LecSettings.LecEnvironment.ToString().ToLowerInvariant() + cloudConfig.QueueName;
            // The name is built before this check, but it is only used after a blank QueueName has
            // ended the run.
            if (string.IsNullOrWhiteSpace(cloudConfig.QueueName))
            {
                Logging.Warn("" + LogSection.LecBL + LogSection.Job + LogSection.HandleSqsMessages + @"Unable to retrieve SQS queue from database for location " + cloudConfig.ScanningServerName + ". Job terminated.");
                return;
            }

            RemoteConfigurationCache cache = _scanConfig.RemoteConfigurationCache;

            // Only the three SQS settings are requested. Any of them missing from the result falls
            // back to AwsSettings below.
            Dictionary<string, string> settings = cache.GetLecRemoteConfigSettingsByNames(new List<string>()
            {
                Constants.DbSettingLecSqsServiceUrl,
                Constants.DbSettingLecSqsAccessKey,
                Constants.DbSettingLecSqsSecretKey
            });

            // A key that is present with a null value is still used here as the URL, whereas the
            // two keys below fall back on null.
            string sqsAwsServiceUrl = settings.ContainsKey(Constants.DbSettingLecSqsServiceUrl) ? settings[Constants.DbSettingLecSqsServiceUrl] : AwsSettings.AwsSqsServiceUrl;

            // Both branches yield a SecureString, so the credentials are converted back to plain
            // strings only when the client is built.
            var sqsAccessKey = settings.ContainsKey(Constants.DbSettingLecSqsAccessKey) ? (settings[Constants.DbSettingLecSqsAccessKey] != null ? settings[Constants.DbSettingLecSqsAccessKey].StringToSecureString() : AwsSettings.AwsSqsAccessKey) : AwsSettings.AwsSqsAccessKey;

            var sqsSecretKey = settings.ContainsKey(Constants.DbSettingLecSqsSecretKey) ? (settings[Constants.DbSettingLecSqsSecretKey] != null ? settings[Constants.DbSettingLecSqsSecretKey].StringToSecureString() : AwsSettings.AwsSqsSecretKey) : AwsSettings.AwsSqsSecretKey;

            AmazonSQSConfig awsConfig = new AmazonSQSConfig();
            awsConfig.ServiceURL = sqsAwsServiceUrl;

            using AmazonSQSClient sqsClient = new AmazonSQSClient(sqsAccessKey.SecureStringToString(), sqsSecretKey.SecureStringToString(), awsConfig);

            Logging.LogSection(LogSection.LecBL, LogLevel.Debug, "" + LogSection.Job + LogSection.HandleSqsMessages + "Getting queued messages on location: " + cloudConfig.ScanningServerName);

            string sqsQueueUrl = _sqsManager.GetQueueUrl(sqsClient, queue);
            ReceiveMessageRequest receiveMessageRequest = _sqsManager.CreateReceiveMessageRequest(sqsQueueUrl);
            // The response holds whatever this single receive request returned, and it can be
            // empty.
            ReceiveMessageResponse receiveMessageResponse = _sqsManager.ReceiveMessagesFromSqsQueue(sqsClient, receiveMessageRequest);

            // The using declaration disposes the client when ExecuteJob returns, so the command
            // manager can use the client and queue URL only during this call.
            _lecCommandManager.HandleSqsMessages(receiveMessageResponse, cloudConfig.ScanningServerName, sqsClient, sqsQueueUrl);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents a LEC Command Manager providing a implementation of the <see cref="ILecCommandManager"/> interface.
        /// </summary>
        private readonly ILecCommandManager _lecCommandManager;

        /// <summary>
        /// Represents a SQS Manager providing a implementation of the <see cref="ISqsManager"/> interface.
        /// </summary>
        private readonly ISqsManager _sqsManager;

        /// <summary>
        /// Represents a Cloud config repository providing a implementation of the <see cref="ICloudConfigurationRepository"/> interface.
        /// </summary>
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        /// <summary>
        /// Represents a scan configuration providing a implementation of the <see cref="IScanConfig"/> interface.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        #endregion
    }
}
