/*
 * Scans SCCM servers whose targets are flagged for immediate scanning and records the outcome on
 * each target. The base class is given a ten-second interval. Before anything else, Execute waits
 * once for the first-run helper. It then requires a license, no interruption and a known current
 * server. Feature access gates ScanTargets, and while access is missing "No proper license" is
 * logged only once. ScanTargets tries credentials for each target until one gives a clean result,
 * saves that result, saves the target with its error text, and finally forces the target cache to
 * refresh.
 */
using System;
using System.Linq;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.Sccm;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.Jobs {

	/// <summary>
	/// Scan SCCM server
	/// </summary>
	public sealed class SccmScanningJob : JobDefinition {

		private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig config;
		/// <summary>
		/// Set by Interrupt and cleared by Continue. It is read only at the start of Execute, so a
		/// run already inside ScanTargets finishes.
		/// </summary>
		private bool isInterrupted;
		/// <summary>
		/// Keeps "No proper license" to a single log line per stretch without feature access; it is
		/// reset as soon as access returns.
		/// </summary>
		private bool licenseCheckSkipped;
        /// <summary>
        /// False until the first Execute has waited on the first-run task; later runs skip that
        /// wait.
        /// </summary>
        private bool skipSingleWaitForFirstRun;

        private readonly ISccmScanningManager sccmScanningManager;
		private readonly ISccmScanningTargetRepository sccmScanningTargetRepository;
		private readonly IDbContextFactory dbContextFactory;
		private readonly IDateTimeService dateTimeService;

        public SccmScanningJob(IScanConfig scanConfiguration,ISccmScanningManager sccmScanningManager,ISccmScanningTargetRepository sccmScanningTargetRepository,
			IDbContextFactory dbContextFactory,IDateTimeService dateTimeService,IFirstRunHelper firstRunHelper) : base(TimeSpan.FromSeconds(10)) {

			this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
			this.config = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
			this.sccmScanningManager = sccmScanningManager ?? throw new ArgumentNullException(nameof(sccmScanningManager));
			this.sccmScanningTargetRepository = sccmScanningTargetRepository ?? throw new ArgumentNullException(nameof(sccmScanningTargetRepository));
			this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
			this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
		}

		/// <summary>
		/// Stop the scanning job
		/// </summary>
		public void Interrupt() {
			isInterrupted = true;
		}

		/// <summary>
		/// Resume the scanning job
		/// </summary>
		public void Continue() {
			isInterrupted = false;
		}

		public override void Execute(JobExecutionResultEventArgs e) {
			if (false == skipSingleWaitForFirstRun) {
                // Blocks this run until first-run processing completes. This happens before the
                // license check, so even an unlicensed run waits once.
                this.firstRunHelper.WaitForFirstRun().Wait();
                skipSingleWaitForFirstRun = true;
			}

			if (!this.config.LicenseCache.HasLicense) {
				Logging.LogOnce(LogSection.SccmScanning, LogLevel.Debug, "SCCM scanning: no license, no target is scanned");
				return;
			}

			if (this.isInterrupted 
                || null == this.config.TsysAsServersCache.ThisServer) {
				return;
			}

			if (this.config.LicenseCache.License.HasAccessToFeatures()) {
				//License can be A valid trial (still within license period but also still within trial limits) 
				this.licenseCheckSkipped = false;

				ScanTargets();
			} else {
				if (false == this.licenseCheckSkipped) {
					Logging.LogSection(LogSection.SccmScanning,LogLevel.Info,"No proper license");
					this.licenseCheckSkipped = true;
				}
			}
		}

        private void ScanTargets() {
			try {
				IList<SccmScanningTarget> targets = this.config.SccmScanningTargetCache.CachedItems;
				if (targets.IsNullOrEmpty() || targets.Count == 0) {
					return;
				}

				// Only targets that are both enabled and flagged ScanNow are scanned. ScanNow is
				// cleared after each attempt, so every request produces exactly one scan attempt.
				targets = targets.Where(p => p.Enabled && p.ScanNow).ToList();

				if (targets.Count == 0) {
					return;
				}

				Logging.LogSection(LogSection.SccmScanning, LogLevel.Info, "Scanning targets...");

				// Active CSOM credentials are loaded once and shared by all targets.
				List<ICredential> credentialsForType = this.config.CredentialManager.GetCredentialsForType(CredentialType.CsomCredential)
					.Where(credential => credential.Active)
					.ToList();

				foreach (SccmScanningTarget target in targets) {
					Logging.LogSection(LogSection.SccmScanning, LogLevel.Info, $"Scanning target {target.Name}...");

					// Union puts the target's own credentials first and drops duplicates, so
					// target-specific credentials are tried before the shared ones.
					var sccmCredentials = this.config
						.CredentialManager
						.GetCredentialsForSccmTarget(target.Id)
						.Union(credentialsForType)
						.Select(credential => new SystemCredential(credential.DisplayName, credential.Username, credential.Password))
						.ToList();

					// Clears any error from an earlier scan so that a successful scan leaves no
					// stale text.
					target.ErrorText = string.Empty;
					if (sccmCredentials.IsNullOrEmpty()) {
						target.ErrorText = "No valid credentials found";
						Logging.LogSection(LogSection.SccmScanning, LogLevel.Info, $"No valid SCCM credentials found for target {target.Name}.");
					} else {
						Logging.LogSection(LogSection.SccmScanning, LogLevel.Debug, $"Found {sccmCredentials.Count} credentials for target {target.Name}...");

						bool credentialSucceeded = false;

						foreach (SystemCredential credential in sccmCredentials) {
							var credentialCheckResult = sccmScanningManager.IsValidCredential(target.Name, credential);

							// An explicit invalid-credentials answer stops the loop for this
							// target, so no further credentials are tried. Any other non-Valid
							// answer moves on to the next credential.
							if (credentialCheckResult == Utilities.HttpClient.CredentialCheckResult.InvalidCredentials) {
								target.ErrorText = "Invalid credentials";
								Logging.LogSection(LogSection.SccmScanning, LogLevel.Debug, $"Invalid credentials for target {target.Name}.");
								break;
							}

							if (credentialCheckResult != Utilities.HttpClient.CredentialCheckResult.Valid) {
								Logging.LogSection(LogSection.SccmScanning, LogLevel.Debug, "Credential check yielded no result, try next credential.");
								continue;
							}

							try {
								var sccmScanResult = sccmScanningManager.Scan(target.Name, new List<SystemCredential> { new SystemCredential(credential.Name, credential.Username, credential.Password) });

								// A null result or one with target errors moves on to the next
								// credential without setting error text.
								if (sccmScanResult == null || !sccmScanResult.ScanningTargetErrors.IsNullOrEmpty()) {
									continue;
								}

								credentialSucceeded = true;

								// Sums ClientAmount over all sites, or 0 if any link in the chain
								// is null. For example, sites with 120 and 30 clients give 150.
								int siteAmount = sccmScanResult?.SccmServer?.SccmSites?.Sum(s => s.ClientAmount) ?? 0;
								Logging.LogSection(LogSection.SccmScanning, LogLevel.Info, $"Found {siteAmount} devices.");
								Logging.LogSection(LogSection.SccmScanning, LogLevel.Info, $"Found {siteAmount} devices.");
								sccmScanningManager.SaveScanResult(sccmScanResult);
							} catch (Exception sccmScanningError) {
								target.ErrorText = sccmScanningError.Message;
								Logging.LogSection(LogSection.SccmScanning, LogLevel.Error, sccmScanningError);
							}

							if (credentialSucceeded) {
								break;
							}
						}

						// Only fills in a generic message when no more specific error was
						// recorded.
						if (!credentialSucceeded && string.IsNullOrWhiteSpace(target.ErrorText)) {
							target.ErrorText = "No valid credentials found";
							Logging.LogSection(LogSection.SccmScanning, LogLevel.Error, $"No valid SCCM credentials found for target {target.Name}.");
						}
					}

					// Every processed target is saved in its own context whatever the outcome,
					// stamped with the database time and unflagged.
					using (var context = this.dbContextFactory.Create()) {
						target.LastScanned = this.dateTimeService.GetDatabaseDateTime();
						target.ScanNow = false;

						// Keeps error text to 500 characters; for example, a 750-character message
						// keeps its first 500.
						if (target.ErrorText?.Length > 500) {
							target.ErrorText = target.ErrorText.Substring(0, 500);
						}
						this.sccmScanningTargetRepository.UpdateAndSave(target, context);
					}						
				}

				// Refreshes the cache so that the cleared ScanNow flags are seen. An exception in
				// the loop skips the remaining targets and this refresh.
				this.config.SccmScanningTargetCache.ForceUpdate();
			} catch (Exception x) {
				Logging.LogSection(LogSection.SccmScanning, LogLevel.Error, x);
			}

			Logging.LogSection(LogSection.SccmScanning, LogLevel.Debug, "Scanning targets done");
		}

	}
}
