/*
 * Pulls scans from the relay server once an hour and feeds them into processing, but only when
 * this server is the configured relay scan server. Each run opens one database connection and
 * context, and the relay config manager and the asset-limit check share them. The job reads the
 * relay configuration and goes on only if the relay is enabled and no validation, override or
 * disable request is pending. After processing, it stamps the last sync time from the database
 * clock and saves the config. Failures inside the connection block are logged, not rethrown.
 */
using System;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.IBL.Echo;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.Jobs
{
    using PrineMex = global::PrineMex;
    /// <summary>
    /// Execute scans on the Echo relay server.
    /// </summary>
    public class SynchronizeEchoAssetsJob : JobDefinition
    {
        private readonly IEchoRelayConfigManagerFactory _echoRelayConfigManagerFactory;
        private readonly PrineMex.IBL.IScanFileManager _scanFileManager;
        private readonly PrineMex.BL.Echo.IEchoManager _echoManager;
        private readonly PrineMex.IDL.Toolkit.IDbContextFactory _dbContextFactory;
        private readonly PrineMex.BL.IScanConfig _scanConfig;
        private readonly PrineMex.Utilities.Data.IDB _db;
        private readonly PrineMex.Utilities.IDateTimeService _dateTimeService;
        /// <summary>
        /// Passed to the base class as the run interval, so the job is scheduled every 60 minutes.
        /// </summary>
        private static readonly int IntervalInMinutes = 60;

        public SynchronizeEchoAssetsJob(IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory,
                                        PrineMex.IBL.IScanFileManager scanFileManager,
                                        PrineMex.BL.Echo.IEchoManager echoManager,
                                        PrineMex.IDL.Toolkit.IDbContextFactory dbContextFactory,
                                        PrineMex.BL.IScanConfig scanConfig,
                                        PrineMex.Utilities.Data.IDB db,
                                        PrineMex.Utilities.IDateTimeService dateTimeService)
                                        : base(TimeSpan.FromMinutes(IntervalInMinutes))
        {
            TriggerOnStartup = true;
            _echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
            _scanFileManager = scanFileManager ?? throw new ArgumentNullException(nameof(scanFileManager));
            _echoManager = echoManager ?? throw new ArgumentNullException(nameof(echoManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Without feature access the run ends before any connection is opened, and nothing is
            // logged.
            if (!_scanConfig.LicenseCache.License.HasAccessToFeatures())
                return;

            // The context is built on this same connection, and both are disposed in reverse order
            // when the block ends.
            using (var connection = _db.NewDbConnection())
            using (var context = _dbContextFactory.Create(connection))
            {
                try
                {
                    Logging.LogSection(LogSection.EchoScanning, LogLevel.Info, "Synchronize assets schedule triggered.");

                    using (var manager = _echoRelayConfigManagerFactory.Create(_scanConfig.TsysAsServersCache.ThisServer, _scanConfig.CredentialEncryption))
                    {
                        var echoConfig = manager.GetEchoRelayConfig(context);
                        // The comparison ignores case, so "scan01" matches "SCAN01". On any other
                        // server the run only logs which server holds relay access.
                        if (string.Equals(_scanConfig.ThisServer, echoConfig.ScanServer.Servername, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Any single pending request blocks the sync. For example, Enabled
                            // true with RequestValidation true falls through to the "Relay not
                            // enabled." log.
                            var noRelayAction = !echoConfig.RequestValidation && !echoConfig.OverrideAvailable
                                                && !echoConfig.RequestOverride && !echoConfig.RequestDisable;
                            if (echoConfig.Enabled && noRelayAction)
                            {
                                Logging.LogSection(LogSection.EchoScanning, LogLevel.Info, "Requesting scans from relay...");
                                // The asset-limit result is computed once on this connection, and
                                // ProcessEchoScan is passed as the handler for each scan the relay
                                // returns.
                                _scanFileManager.ProcessScans(echoConfig.RelayKey.Value, 
                                    _scanConfig.IsOverAssetLimit(connection), 
                                    _echoManager.ProcessEchoScan); 
                                // This runs only after ProcessScans returns. If processing throws,
                                // LastDataSync is not saved and the exception is logged below.
                                echoConfig.LastDataSync = _dateTimeService.GetDatabaseDateTime();
                                manager.UpdateRelayConfig(echoConfig, context);
                            }
                            else
                            {
                                Logging.LogSection(LogSection.EchoScanning, LogLevel.Info, "Relay not enabled.");
                            }
                        }
                        else
                        {
                            Logging.LogSection(LogSection.EchoScanning, LogLevel.Info, $"{ServiceStarter.ScanConfig.ThisServer} is not configured for relay access, " +
                                                        $"scanning server {echoConfig.ScanServer.Servername} is.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed here, so Execute returns normally after logging
                    // it at error level.
                    Logging.LogSection(LogSection.EchoScanning, LogLevel.Error, ex);
                }
            }
        }
    }
}
