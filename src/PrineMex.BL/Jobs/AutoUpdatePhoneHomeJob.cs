/*
 * Reports auto-update history to the update API as phone-home records, from a job whose span comes
 * from AutoUpdateSettings and whose InitialDelay is one minute. A run acts only when the feature
 * toggle is on and this server has auto updates enabled and is the fetcher. It then opens one
 * database context, requires an auto-update license token and reachable update URLs, and gathers
 * license and installation details. Each history entry not yet sent becomes one record; only
 * entries the API accepts are marked sent and saved, so the rest are tried again on later runs.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using PrineMex.BL.AutoUpdater;
using PrineMex.BL.Helper;
using PrineMex.BL.Licenses.LicenseFactories;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PhoneHome;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.FeatureToggling;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.Logging;

using static PrineMex.Utilities.Logging.Logging;
using LogSection = PrineMex.Utilities.Logging.LogSection;

namespace PrineMex.BL.Jobs
{
	public class AutoUpdatePhoneHomeJob : JobDefinition
	{
		private readonly IAutoUpdateApiManager m_AutoUpdateApiManager;

		private readonly IAutoUpdateHistoryRepository m_AutoUpdateHistoryRepository;
		private readonly IDbContextFactory m_ContextFactory;
		private readonly IScanConfig m_ScanConfiguration;
		private readonly IEncodedLicenseInformationSource m_EncodedLicenseInformationSource;
		private readonly ILicenseTokenManager m_LicenseTokenManager;
		/// <summary>
		/// Read once in the constructor from the API manager; every run's reachability check uses
		/// these values.
		/// </summary>
		private readonly string[] m_RequiredUrls;

		public AutoUpdatePhoneHomeJob
			(IAutoUpdateApiManager autoUpdateApiManager, IAutoUpdateHistoryRepository autoUpdateHistoryRepository, IDbContextFactory contextFactory, IScanConfig scanConfig, IEncodedLicenseInformationSource encodedLicenseInformationSource, ILicenseTokenManager licenseTokenManager) 
			: base(TimeSpan.FromMinutes(AutoUpdateSettings.AutoUpdatePhoneHomeJobCycleInMinutes), nameof(AutoUpdatePhoneHomeJob), true)
		{
			m_AutoUpdateApiManager = autoUpdateApiManager ?? throw new ArgumentNullException(nameof(autoUpdateApiManager));
			m_AutoUpdateHistoryRepository = autoUpdateHistoryRepository ?? throw new ArgumentNullException(nameof(autoUpdateHistoryRepository));
			m_ContextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
			m_ScanConfiguration = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			m_EncodedLicenseInformationSource = encodedLicenseInformationSource ?? throw new ArgumentNullException(nameof(encodedLicenseInformationSource));
			m_LicenseTokenManager = licenseTokenManager ?? throw new ArgumentNullException(nameof(licenseTokenManager));
			m_RequiredUrls = new[] { m_AutoUpdateApiManager.CheckForUpdateUrl, m_AutoUpdateApiManager.IsAliveUrl, m_AutoUpdateApiManager.PhoneHomeUrl };
			TriggerOnStartup = true;
			this.InitialDelay = TimeSpan.FromMinutes(1);
		}

		public override void Execute(JobExecutionResultEventArgs result)
		{
			// These conditions are checked at the start of every run, so turning any of them off
			// makes later runs return without opening a database context.
			if (!FeatureTogglesProvider.IsAutoUpdatePhoneHomeEnabled || 
				m_ScanConfiguration.TsysAsServersCache.ThisServer.AutoUpdateType == AutoUpdateType.Disabled || !m_ScanConfiguration.TsysAsServersCache.ThisServer.IsAutoUpdateFetcher)
			{
				return;
			}

			LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"Auto Update Starting Phone Home for {m_ScanConfiguration.ThisServer}.");

			try
			{
				//create connection
				using var context = m_ContextFactory.Create((int)LogSection.AutoUpdate, nameof(AutoUpdatePhoneHomeJob), nameof(Execute));

				//check auto update token
				var configurationEnvironment = AutoUpdateSettings.AutoUpdateEnvironment;
				// Result blocks on the token task; a faulted task throws here and is handled by
				// the catch at the end.
				var autoUpdateToken = m_LicenseTokenManager.GetAutoUpdateLicenseToken(configurationEnvironment, context).Result;
				if (autoUpdateToken == null || string.IsNullOrEmpty(autoUpdateToken.Token))
				{
					LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"No Auto Update License token found on this server");
					return;
				}

				//get information to send to api
				var internetAccessResult = InternetAccessHelper.ServiceHasInternetAccessWithUnreachableUrls(m_RequiredUrls, LogSection.AutoUpdate);
				if (!internetAccessResult.Key)
				{
					LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"Auto Update Phone Home skipped for {m_ScanConfiguration.ThisServer} due to no internet connection, unable to reach: {string.Join(", ", internetAccessResult.Value)}.");
					return;
				}

				// Only entries with IsSentToApi false are fetched, so entries accepted on an
				// earlier run are not sent again.
				var logsToSend = m_AutoUpdateHistoryRepository.FindBy(t => t.IsSentToApi == false, context);
				// An empty result is only logged; the run still reads the license details and then
				// sends nothing.
				if (logsToSend.IsNullOrEmpty())
				{
					LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"Auto Update Phone Home - no match found to send to the api");
				}

				var dbConnection = context.Database.Connection;

				var decoder = new LicenseInformationDecoder(m_EncodedLicenseInformationSource, new Registry.RegistryManager());
				var licenseInformation = decoder.GetLicenseInformation(dbConnection);
				var encodedInformation = m_EncodedLicenseInformationSource.GetInformation(dbConnection);

				var orderReference = licenseInformation.OrderReference;
				var email = encodedInformation.OrderedByEmail;
				var licenseType = licenseInformation.Type;
				var domainName = Environment.UserDomainName;
				Guid.TryParse(m_ScanConfiguration.TsysConfig.Config.AssetState, out var installationId);

				// Any null or empty value among the five stops the run before any record is sent,
				// leaving every entry unsent for a later cycle.
				var missingValuesForInstallation = new[] {orderReference, email, licenseType.ToString(), domainName, installationId.ToString()}.Where(string.IsNullOrEmpty).ToDictionary(i => i, _ => false);
				if (missingValuesForInstallation.Any())
				{
					LogSection(LogSection.AutoUpdate, LogLevel.Warn, $"Missing Auto Update Phone Home info:  {string.Join(", ", missingValuesForInstallation.Keys)}.");
					return;
				}

				//send
				foreach (var log in logsToSend)
				{
					// Any status other than Successful is reported as a rollback with a failed
					// result.
					var historyInfo = new AutoUpdatePhoneHome
					{
						ComponentDomainName = domainName,
						ComponentName = m_ScanConfiguration.ThisServer,
						ComponentType = (int)ConfigurationServerTypeOption.AssetState,
						Action = log.Status == AutoUpdateStatus.Successful ? (int)PhoneHomeAction.Update : (int)PhoneHomeAction.Rollback,
						ActionResult = log.Status == AutoUpdateStatus.Successful ? (int)PhoneHomeActionResult.Success : (int)PhoneHomeActionResult.Failed,
						OrderReference = orderReference,
						Email = email,
						LicenseType = (int)licenseType,
						InstallId = installationId,
						SourceVersion = log.PreviousVersion,
						DestinationVersion = log.Version,
						OsBuildNumber = log.OsBuildNumber,
						LastChanged = log.InstallationDate,
						FeedbackMessage = log.InstallationFeedbackMessage,
						AutoUpdateLicenseToken = autoUpdateToken.Token,
                        ConfigurationEnvironment = (int)configurationEnvironment
					};

					// A null response and a response that is not Ok both leave IsSentToApi false,
					// so that entry is retried on the next run.
					var response = m_AutoUpdateApiManager.PhoneHome(historyInfo);
					if (response == null)
					{
						LogSection(LogSection.AutoUpdate, LogLevel.Warn, $"Auto Update Phone home failed for log history id {log.Id} from {log.PreviousVersion} to {log.Version}.");
					}
					else if(response.Ok)
					{
						log.IsSentToApi = true;
						// Each accepted entry is saved before the next is sent, so progress made
						// before an exception is kept.
						m_AutoUpdateHistoryRepository.UpdateAndSave(log, context);
						LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"Auto Update Phone log history id {log.Id} from {log.PreviousVersion} to {log.Version} done.");
					}
					else
					{
						LogSection(LogSection.AutoUpdate, LogLevel.Warn, $"Auto Update Phone home failed for log history id {log.Id} from {log.PreviousVersion} to {log.Version}: {response.ErrorMessage ?? string.Empty}");
					}
				}
			}
			catch (Exception exception)
            {
				// Because the catch wraps the whole loop, an exception on one entry also skips all
				// later entries for this run.
				Error($"Auto Update Phone Home error: {exception.GetInnermostExceptionMessage()}", exception);
			}
		}
	}
}
