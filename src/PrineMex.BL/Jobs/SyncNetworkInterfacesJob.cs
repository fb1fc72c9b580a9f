/*
 * Hourly job, registered under its class name, that syncs network interfaces through the asset
 * radar manager. Execute returns early without a license or without a known current server. With
 * feature access, it opens a new database connection, waits once for the first-run helper, and
 * hands the connection to SyncInterfaces. Without access, it logs "No proper license" once until
 * access returns.
 */
using System;
using System.Data;
using PrineMex.BL.Recognition;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs {
	/// <summary>
	/// Jobdefinition for syncing network interfaces
	/// </summary>
	public sealed class SyncNetworkInterfacesJob : JobDefinition {
		private readonly IFirstRunHelper firstRunHelper;
		private readonly IScanConfig config;
		private readonly IAssetRadarManager assetRadarManager;

		/// <summary>
		/// Becomes true after the first wait on the first-run helper. It is passed to
		/// SyncInterfaces, where it is always true by the time of that call.
		/// </summary>
		private bool singleWaitForFirstRun;
		/// <summary>
		/// Limits "No proper license" to one log line per stretch without feature access.
		/// </summary>
		private bool licenseCheckSkipped;

		public SyncNetworkInterfacesJob(IScanConfig scanConfiguration, IAssetRadarManager assetRadarManager, IFirstRunHelper firstRunHelper) : base(TimeSpan.FromHours(1), nameof(SyncNetworkInterfacesJob)) {
			this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
			this.config = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
			this.assetRadarManager = assetRadarManager ?? throw new ArgumentNullException(nameof(assetRadarManager));
		}

		public override void Execute(JobExecutionResultEventArgs e) {
			if (!config.LicenseCache.HasLicense) {
				return;
			}

			if (null == this.config.TsysAsServersCache.ThisServer) {
				return;
			}

			if (this.config.LicenseCache.License.HasAccessToFeatures()) {
				//License can be A valid trial (still within license period but also still within trial limits)
				this.licenseCheckSkipped = false;

				// A fresh connection is made from the configured connection string on each run
				// that has feature access.
				IDbConnection dbconnection = DB.Instance.NewDbConnection(config.ConnectionString);
				if (!this.singleWaitForFirstRun) {
                    // Unlike the license checks above, this wait only happens once a run has
                    // feature access.
                    this.firstRunHelper.WaitForFirstRun().Wait();
                    this.singleWaitForFirstRun = true;
				}

				assetRadarManager.SyncInterfaces(dbconnection, this.singleWaitForFirstRun);
			} else {
				if (false == this.licenseCheckSkipped) {
					Logging.LogSection(LogSection.SyncInterfaces, LogLevel.Info, "No proper license");
					this.licenseCheckSkipped = true;
				}

			}
		}

	}
}
