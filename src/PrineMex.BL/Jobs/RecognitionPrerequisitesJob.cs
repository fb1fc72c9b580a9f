/*
 * Checks whether this server can reach the internet and records the answer on its recognition
 * prerequisites record, retrying on each run until a definite answer is saved. The base class is
 * given a one-minute interval. Execute opens a ContextManager and loads the record for this server
 * through the repository. If the internet-access answer is still Undefined, Execute calls
 * HasInternetAccess, which probes two URLs with TryToFetchUrl. The result is then saved through
 * UpdateAndSave in the same context. Any exception is logged and swallowed, so a failed run is
 * simply tried again on the next interval.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using PrineMex.BL.Configuration;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Toolkit;
using PrineMex.SA.Recognition;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs {
	public class RecognitionPrerequisitesJob : JobDefinition {

		readonly IDbContextFactory dbContextFactory;
		readonly IRecognitionPrerequisitesRepository recognitionPrerequisitesRepository;
		readonly IScanConfig scanConfig;
		readonly IHttpClientFactory httpClientFactory;

		/// <summary>
		/// Status page for each environment, looked up in HasInternetAccess. An environment value
		/// outside these three keys throws KeyNotFoundException there, which Execute's catch logs.
		/// </summary>
		readonly Dictionary<ConfigurationEnvironment, string> echoDomainByEnvironment = new Dictionary<ConfigurationEnvironment, string> {
			{ ConfigurationEnvironment.Production, "https://status.relay.example/Status.aspx"},
			{ ConfigurationEnvironment.Staging, "https://staging.status.relay.example/Status.aspx" },
			{ ConfigurationEnvironment.Development, "https://dev.status.relay.example/Status.aspx" }
		};

		public RecognitionPrerequisitesJob(IDbContextFactory dbContextFactory, IRecognitionPrerequisitesRepository recognitionPrerequisitesRepository, IScanConfig scanConfig, IHttpClientFactory httpClientFactory)
						: base(TimeSpan.FromMinutes(1)) {			
			this.dbContextFactory = dbContextFactory;
			this.recognitionPrerequisitesRepository = recognitionPrerequisitesRepository ?? throw new ArgumentNullException(nameof(recognitionPrerequisitesRepository));			
			this.scanConfig = scanConfig;
			this.httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
		}

        public override void Execute(JobExecutionResultEventArgs e) {
            try {				
				// The repository read and the save below share this one context, which is disposed
				// when the run ends.
				using (var contextManager = new ContextManager(this.dbContextFactory, default, default)) {
					string serverName = this.scanConfig.ThisServer;
					var recognitionPrerequisites = this.recognitionPrerequisitesRepository.GetPrerequisites(serverName, contextManager.Context);
					  
					// A null record means nothing is done. Once HasInternetAccess holds any value
					// other than Undefined, the record is no longer touched.
					if (null != recognitionPrerequisites && !CheckIfAllQuestionsHaveBeenAnswered(recognitionPrerequisites)) { 
						Logging.LogSection(LogSection.Config, LogLevel.Info, "Recognition prerequisites: just one or more prerequisites are still returning False");

						// A NoAccess result also counts as answered, so a failed probe is stored
						// as final just like a successful one.
						recognitionPrerequisites.HasInternetAccess = HasInternetAccess();
						LogStatus(nameof(recognitionPrerequisites.HasInternetAccess), recognitionPrerequisites.HasInternetAccess.ToString());

						this.recognitionPrerequisitesRepository.UpdateAndSave(recognitionPrerequisites, contextManager.Context);														
					}										
				}
			}
			catch (Exception x) {
				Logging.LogSection(LogSection.Config, LogLevel.Error, x, "Recognition prerequisites: problem (try-catch in RecognitionPrerequisitesJob.Execute)");
			}
		}


		/// <summary>
		/// Only HasInternetAccess is checked, and only the Undefined value counts as unanswered.
		/// </summary>
		private bool CheckIfAllQuestionsHaveBeenAnswered(Domain.Configuration.RecognitionPrerequisites recognitionPrerequisites) {
			if(recognitionPrerequisites.HasInternetAccess.Equals(PrerequisiteResultStatus.Undefined))
				return false;

			return true;
		}

		/// <summary>
		/// Starts at HasAccess and drops to NoAccess if either fetch fails. Both URLs are always
		/// tried, so each failure gets its own log line.
		/// </summary>
		private PrerequisiteResultStatus HasInternetAccess() {
			var status = PrerequisiteResultStatus.HasAccess;

			if (!TryToFetchUrl(RecognitionApiSettings.RecognitionApiUrl)) {
				LogFailure(nameof(HasInternetAccess), $"Fetching url {RecognitionApiSettings.RecognitionApiUrl} was not successful.");
				status = PrerequisiteResultStatus.NoAccess;
			}

			string configuration = ConfigurationManager.AppSettings["ConfigurationEnvironment"];
			// Without the setting, Development is used. A present value must be the enum's integer
			// value; non-numeric text makes int.Parse throw, and Execute's catch logs it.
			ConfigurationEnvironment configurationEnvironment = configuration != null ? (ConfigurationEnvironment)int.Parse(configuration) : ConfigurationEnvironment.Development;

			if (!TryToFetchUrl(echoDomainByEnvironment[configurationEnvironment])) {
				LogFailure(nameof(HasInternetAccess), $"Fetching url {echoDomainByEnvironment[configurationEnvironment]} was not successful.");
				status = PrerequisiteResultStatus.NoAccess;
			}

			return status;
		}

		/// <summary>
		/// Returns true whenever SendAsync produces any response object, whatever its status code,
		/// so an error status still counts as reachable. A bad URL, network error or timeout lands
		/// in the catch and returns false.
		/// </summary>
		private bool TryToFetchUrl(string url) {
			try {
				using (IHttpClient httpClient = this.httpClientFactory.CreateClient(LogSection.Config)) {
					using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage()) {
						httpRequestMessage.Method = HttpMethod.Get;
						httpRequestMessage.RequestUri = new Uri(url);

						// Result blocks the job thread until the request completes; a faulted task
						// surfaces here as an exception and is caught below.
						var httpResult = httpClient.SendAsync(httpRequestMessage).Result;

						if (null != httpResult)
							return true;
					}
					return false;
				}
			}
			catch (Exception) {
				return false;
			}
		}

		private void LogStatus(string property, string value) {
			Logging.LogSection(LogSection.Config, LogLevel.Info, $"{property}: {value}");
		}

		private void LogFailure(string property, string value) {
			Logging.LogSection(LogSection.Config, LogLevel.Info, $"{property} - {value}");
		}
	}
}
