/*
 * Every five minutes, and also at startup, pushes this server's echo relay configuration to the
 * relay when the license grants feature access. Each run opens a database context and creates a
 * config manager for the current server with its credential encryption. It then reads the stored
 * configuration and syncs only if the configuration names this server as its scan server (compared
 * case-insensitively), the relay is enabled, and no request is pending.
 */
using System;
using PrineMex.IBL.Echo;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
	public class SyncEchoConfigurationJob : JobDefinition {
		private readonly IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory;
		private readonly IDbContextFactory dbContextFactory;
		private readonly IScanConfig scanConfig;

		public SyncEchoConfigurationJob(IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory, IDbContextFactory dbContextFactory, IScanConfig scanConfig) : base(TimeSpan.FromMinutes(5)) {
			base.TriggerOnStartup = true;

			this.echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
			this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
			this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
		}

		public override void Execute(JobExecutionResultEventArgs e) {
			if (this.scanConfig.LicenseCache.License.HasAccessToFeatures()) {
				Logging.LogSection(LogSection.Echo, LogLevel.Info, "Syncing echo configuration...");

				using (var context = this.dbContextFactory.Create()) {
					// Both the manager and the context are disposed at the end of each run.
					using (var echoRelayConfigManager = this.echoRelayConfigManagerFactory.Create(this.scanConfig.TsysAsServersCache.ThisServer, this.scanConfig.CredentialEncryption)) {
						var echoRelayConfig = echoRelayConfigManager.GetEchoRelayConfig(context);

						if (string.Equals(this.scanConfig.ThisServer, echoRelayConfig.ScanServer.Servername, StringComparison.InvariantCultureIgnoreCase)) {
							//Update config
							var processingRecognitionRequest = echoRelayConfig.RequestValidation || echoRelayConfig.OverrideAvailable || echoRelayConfig.RequestOverride || echoRelayConfig.RequestDisable;
							if (echoRelayConfig.Enabled && !processingRecognitionRequest) {
								echoRelayConfigManager.SyncConfigurationToRelay(echoRelayConfig.RelayKey.Value, context);
							}
						}
					}
				}

			}
		}
	}
}
