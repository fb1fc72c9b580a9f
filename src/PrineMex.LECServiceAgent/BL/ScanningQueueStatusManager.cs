#region Package dependencies
using System;
using System.Collections.Generic;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.Status;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
#endregion

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// Class role is to get the scanning information and send it to LEC
    /// </summary>
    public class ScanningQueueStatusManager : LecBaseManager, IScanningQueueStatusManager
    {
        private bool _isJobExecuted;

        /// <summary>
        /// Database Context Factory
        /// </summary>
        private readonly IDbContextFactory _databaseContextFactory;

        /// <summary>
        /// Scan Configuration
        /// </summary>
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// SystemConfig
        /// </summary>
        private readonly ISystemConfig _systemConfig;

        /// <summary>
        /// Scanning Queue Status Repository
        /// </summary>
        private readonly IScanningQueueStatusRepository _scanningQueueStatusRepository;
        
        /// <summary>
        /// Kinesis Manager to send data to  LEC
        /// </summary>
        private readonly IAwsKinesisManager _awsKinesisManager;

        private readonly IStatusJobExecutorFactory _statusJobExecutorFactory;


        // ReSharper disable once ConvertConstructorToMemberInitializers
        /// <param name="dbContextFactory">Database Context Factory</param>
        /// <param name="scanConfig">Scan Configuration</param>
        /// <param name="systemConfig">SystemConfig</param>
        /// <param name="scanningQueueStatusRepository">Scanning Queue Status Repository</param>
        /// <param name="awsKinesisManager">Manager class used to send data to cloud</param>
        /// <param name="lecLicenseManager">LEC license manager</param>
        public ScanningQueueStatusManager(IDbContextFactory dbContextFactory, IScanConfig scanConfig, ISystemConfig systemConfig, IScanningQueueStatusRepository scanningQueueStatusRepository, IAwsKinesisManager awsKinesisManager, ILecLicenseManager lecLicenseManager, IStatusJobExecutorFactory jobExecutorFactory) : base(lecLicenseManager)
        {
            _databaseContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof (dbContextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof (scanConfig));
            _systemConfig = systemConfig ?? throw new ArgumentNullException(nameof (systemConfig));
            _scanningQueueStatusRepository = scanningQueueStatusRepository ?? throw new ArgumentNullException(nameof (scanningQueueStatusRepository));
            _awsKinesisManager = awsKinesisManager ?? throw new ArgumentNullException(nameof (awsKinesisManager));
            _statusJobExecutorFactory = jobExecutorFactory ?? throw new ArgumentNullException(nameof (jobExecutorFactory));
        }

        public bool IsJobExecuted
        {
            get => _isJobExecuted;
            set => _isJobExecuted = value;
        }

        /// <summary>
        /// Get scanning from queue and send it to LEC
        /// </summary>
        /// <param name="cloudConfig">Cloud configuration</param>
        public void SendScanningQueueStatusToLec(CloudConfiguration cloudConfig)
        {
            // Chooses the transport on every call from the LecSettings flag, so changing the
            // setting takes effect on the next send with no restart; exactly one path runs.
            if (LecSettings.LecSendStatusWithGrpc)
            {
                SendScanningQueueStatusToLecWithGrpc(cloudConfig);
                return;
            }
            else
            {
                SendScanningQueueStatusToLecWithKinesis(cloudConfig);
                return;
            }
        }
        /// <summary>
        /// Get scanning from queue and send it to LEC
        /// </summary>
        /// <param name="cloudConfig">Cloud configuration</param>
        private void SendScanningQueueStatusToLecWithGrpc(CloudConfiguration cloudConfig)
        {
            try
            {
                Logging.LogSection(LogSection.LecStatus, LogLevel.Verbose, "Try send status with grpc");
                // The executor is built per call from the given cloud configuration and disposed
                // when the block ends, so no channel outlives a single send.
                using var _statusJobExecutor = _statusJobExecutorFactory.Create(cloudConfig);
                // Wait blocks the calling thread until the async send finishes; a failure comes
                // back wrapped in an AggregateException, which is why the innermost message is
                // logged.
                _statusJobExecutor.SendQueueInfoAsync().Wait();
            }
            catch (Exception ex)
            {
                Logging.Error(@"Error while sending scanning queue status to LEC. Error message: " + ex.GetInnermostExceptionMessage(), ex);
                // Rethrows after logging so the caller still sees the failure; only logging
                // happens here, nothing is retried.
                throw;
            }
        }
        /// <summary>
        /// Get scanning from queue and send it to LEC
        /// </summary>
        /// <param name="cloudConfig">Cloud configuration</param>
        private void SendScanningQueueStatusToLecWithKinesis(CloudConfiguration cloudConfig)
        {
            try
            {
                Logging.LogSection(LogSection.LecStatus, LogLevel.Verbose, "Try send status with kinesis");
                var scanningQueueMessage = new ScanningQueueMessage();
                // The context is disposed before the cloud send, so the database connection is not
                // held open during network I/O.
                using (var databaseContext = _databaseContextFactory.Create(75))
                {
                    // Reads at most the top 100 rows, without change tracking and with uncommitted
                    // reads, so the message can include rows from transactions that later roll
                    // back.
                    scanningQueueMessage.Data.AddRange(
                        _scanningQueueStatusRepository.GetTop100WithoutTrackingAndUncommitted(databaseContext));
                    // Totals are attached from the same context after the rows are read, so they
                    // can differ slightly from the row list if the queue changes in between.
                    _scanningQueueStatusRepository.AttachQueueTotalsToScanningQueueMessage(scanningQueueMessage,
                        databaseContext);
                }

                // A single message is wrapped in a list because SendDataToLec takes a batch.
                _awsKinesisManager.SendDataToLec(new List<LecObject>{scanningQueueMessage}, cloudConfig, _scanConfig.ServiceVersion,
                    _systemConfig.Schemaversion.ToString() ?? string.Empty);
            }
            catch (Exception ex)
            {
                // Same logging and rethrow contract as the gRPC path, so callers handle both
                // transports alike.
                Logging.Error(@"Error while sending scanning queue status to LEC. Error message: " + ex.GetInnermostExceptionMessage(), ex);
                throw;
            }
        }
    }
}
