/*
 * Sends installation, license-token and credential requests to a GraphQL endpoint and turns each
 * response into a result object with a success flag, error messages and an error code.
 * CreateClient builds a client that carries the agent version header. Every other public method
 * takes such a client plus the cloud configuration and returns a failure result at once when that
 * configuration is null. Otherwise it replaces the bearer access-token header (and for some calls
 * a track-id header) on the client, sends a query or mutation, and blocks until the response
 * arrives. GraphQL errors go through HandleErrorMessages, which logs a warning and builds a typed
 * failure result; without errors the method reads its expected field from the response data.
 * Headers live on the client and are replaced on each call, so they hold only until the next call
 * on the same client changes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.IBL;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;

namespace PrineMex.LECServiceAgent.SA
{
    public partial class EnterpriseServiceAgent : IEnterpriseServiceAgent
    {

        /// <summary>
        /// Builds a failure result of the caller's result type from the response's error array. An
        /// UNAUTHENTICATED extension code on any error wins over everything else: the result then
        /// carries only ErrorCode.Unauthenticated, with no messages and no log entry. Otherwise
        /// each error adds one log text and one user text, and the joined log texts are written as
        /// a warning tagged with the calling method's name.
        /// </summary>
        private T HandleErrorMessages<T>(GraphQLError[] errors, string unknownErrorMessage, string method) where T : ILecRequest, new()
        {
            // The null-conditional access makes an error without extensions count as not
            // unauthenticated instead of stopping the scan.
            if (errors.Select(x => x.AdditionalEntriesAsObject().Extensions).Any(x => x?.Code.Equals("UNAUTHENTICATED") ?? false))
            {
                return new T { RequestResult = false, ErrorCode = ErrorCode.Unauthenticated };
            }

            var errorLogMessages = new List<string>();
            var errorUserMessages = new List<string>();
            foreach (var error in errors)
            {
                var extensions = error.AdditionalEntriesAsObject().Extensions;
                // Errors with structured details use the detail's log and user messages, and an
                // empty user message falls back to the caller's unknown-error text.
                if (extensions?.Details != null)
                {
                    var details = extensions.Details;
                    errorLogMessages.Add(details.ErrorLogMessage);
                    errorUserMessages.Add(string.IsNullOrEmpty(details.ErrorUserMessage) ? unknownErrorMessage : details.ErrorUserMessage);
                }
                else
                {
                    errorLogMessages.Add(error.ToString());
                    // Without details, the user text prefers the exception details in the
                    // extensions, then the error's own Message, then the unknown-error text.
                    // Example: Message "Bad input" with blank exception details gives the user
                    // text "Bad input" and the log text error.ToString().
                    var message = !string.IsNullOrWhiteSpace(extensions?.Exception?.Details) ? (extensions?.Exception?.Details ?? string.Empty) : (error.Message ?? string.Empty);
                    errorUserMessages.Add(!string.IsNullOrWhiteSpace(message) ? (message ?? string.Empty) : unknownErrorMessage);
                }
            }

            // An empty error array leaves both lists empty, so the log line shows the
            // unknown-error text and the result gets an empty ErrorMessages list.
            var logMessages = errorLogMessages.Any() ? string.Join(" - ", errorLogMessages) : unknownErrorMessage;
            Log($"{method} - Failed to process request: {logMessages}", null, LogLevel.Warning);
            // Every failure that is not an authentication failure is reported as
            // ErrorCode.GeneralError.
            return new T { RequestResult = false, ErrorMessages = errorUserMessages, ErrorCode = ErrorCode.GeneralError };
        }

        /// <summary>
        /// Every log entry in this class goes through this method to the injected logger.
        /// </summary>
        private void Log(string message, Exception exception, LogLevel level)
        {
            _enterpriseLogger.Log(message, exception, level);
        }

        private readonly IVersionManager _versionManager;
        private readonly IEnterpriseLogger _enterpriseLogger;
        /// <summary>
        /// Both dependencies are required; a null argument throws ArgumentNullException, so the
        /// fields are never null afterwards.
        /// </summary>
        public EnterpriseServiceAgent(IVersionManager versionManager, IEnterpriseLogger enterpriseLogger)
        {
            _versionManager = versionManager ?? throw new ArgumentNullException(nameof(versionManager));
            _enterpriseLogger = enterpriseLogger ?? throw new ArgumentNullException(nameof(enterpriseLogger));
        }

        /// <summary>
        /// The version header value is read from the version manager once, here, and no later call
        /// in this class changes it.
        /// </summary>
        public IGraphQLClient CreateClient(string url)
        {
            return new GraphQLHttpClient(url)
            {
                DefaultRequestHeaders =
                {
                    { "Ralvorix-Lecagent-Version", _versionManager.GetCurrent().ToString() }
                }
            };
        }

        /// <summary>
        /// Fetches the installation record for the token's client. The description is taken from
        /// the software version, the status from the client-state field and the FQDN from the
        /// endpoint field.
        /// </summary>
        public LecReadInstallation ReadInstallation(IGraphQLClient client, CloudConfiguration cloudConfig)
        {

            if (cloudConfig == null)
            {
                return new LecReadInstallation { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForReadInstallation } };
            }

            var result = new LecReadInstallation();
            var query = GraphQlRequest.ReadInstallation();
            // Removing before adding replaces a token left on the same client by an earlier call
            // instead of adding a second value next to it.
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            // Result blocks the calling thread until the query completes; a faulted task surfaces
            // as an AggregateException rather than as a failure result.
            var queryResult = client.SendQueryAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecReadInstallation>(queryResult.Errors, UnknownErrorMessage.ForReadInstallation, nameof(ReadInstallation));
            }

            var clientResult = queryResult.Data?.Clients;
            // Missing data or a missing client record gives RequestResult false with no error
            // message and no log entry, unlike the error path.
            if (clientResult == null)
            {
                result.RequestResult = false;
                return result;
            }

            result.RequestResult = true;
            result.SiteId = clientResult.ProductSiteId.Value;
            result.InstallKey = clientResult.Id.Value;
            result.DisplayName = clientResult.Name.Value;
            result.Description = clientResult.SoftwareVersion.Value;
            result.Status = clientResult.Clients_Client_state.Value;
            result.Fqdn = clientResult.Clients_Client_endpoint.Value;

            return result;
        }

        /// <summary>
        /// Sends the given FQDN in a mutation and reads back the updated record; unlike
        /// ReadInstallation, SiteId and Fqdn are left unset on the result.
        /// </summary>
        public LecReadInstallation UpdateInstallation(IGraphQLClient client, string fqdn, CloudConfiguration cloudConfig)
        {

            if (cloudConfig == null)
            {
                return new LecReadInstallation { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForUpdateInstallation } };
            }

            var result = new LecReadInstallation();
            var query = GraphQlRequest.UpdateInstallation(fqdn);
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            var queryResult = client.SendMutationAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecReadInstallation>(queryResult.Errors, UnknownErrorMessage.ForUpdateInstallation, nameof(UpdateInstallation));
            }

            var clientResult = queryResult.Data?.UpdateClient;
            if (clientResult == null)
            {
                result.RequestResult = false;
                return result;
            }

            result.RequestResult = true;
            result.InstallKey = clientResult.Id.Value;
            result.DisplayName = clientResult.Name.Value;
            result.Description = clientResult.SoftwareVersion.Value;
            result.Status = clientResult.Clients_Client_state.Value;
            return result;
        }

        /// <summary>
        /// removeData is passed to the request builder. The track id is optional here: a blank
        /// value sends the request without a track-id header.
        /// </summary>
        public LecRequest UnlinkInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, bool removeData, string trackId)
        {
            if (cloudConfig == null)
            {
                return new LecRequest { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForUnlinkInstallation } };
            }

            var query = GraphQlRequest.UnlinkInstallation(removeData);
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            // The track-id header is removed even when no new one is added, so an id from a
            // previous call on this client is not sent with this request.
            client.DefaultRequestHeaders.Remove("X-Track-Id");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            if (!string.IsNullOrWhiteSpace(trackId))
            {
                client.DefaultRequestHeaders.Add("X-Track-Id", trackId);
            }

            var queryResult = client.SendMutationAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecRequest>(queryResult.Errors, UnknownErrorMessage.ForUnlinkInstallation, nameof(UnlinkInstallation));
            }

            var success = queryResult.Data?.UnlinkClient?.RequestSuccessful;
            // A missing flag counts the same as an explicit false, and both give the fixed failure
            // message.
            if (success == null || success != true)
            {
                return new LecRequest { RequestResult = false, ErrorMessages = new List<string> { "Failed to unlink the installation." } };
            }

            return new LecRequest { RequestResult = true };
        }

        /// <summary>
        /// Unlike UnlinkInstallation, the track id is a Guid and is always sent in its string form.
        /// </summary>
        public LecRequest UnsyncInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, Guid trackId)
        {
            if (cloudConfig == null)
            {
                return new LecRequest { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForUnsyncInstallation } };
            }

            var query = GraphQlRequest.UnsyncInstallation();
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Remove("X-Track-Id");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            client.DefaultRequestHeaders.Add("X-Track-Id", trackId.ToString());
            var queryResult = client.SendMutationAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecRequest>(queryResult.Errors, UnknownErrorMessage.ForUnsyncInstallation, nameof(UnsyncInstallation));
            }

            var result = new LecRequest();
            var success = queryResult.Data?.UnsyncClient.RequestSuccessful;
            if (success == null || success != true)
            {
                result.RequestResult = false;
                result.ErrorMessages.Add("Failed to unsync the installation.");
                return result;
            }

            result.RequestResult = true;
            return result;
        }

        /// <summary>
        /// Fails in three separate ways, each with its own message: no resync record, a success
        /// flag that is not true, or a successful record that names no installation.
        /// </summary>
        public LecResyncInstallation ResyncInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, Guid trackId)
        {
            if (cloudConfig == null)
            {
                return new LecResyncInstallation { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForResyncInstallation } };
            }

            var query = GraphQlRequest.ResyncInstallation();
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Remove("X-Track-Id");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            client.DefaultRequestHeaders.Add("X-Track-Id", trackId.ToString());
            var queryResult = client.SendMutationAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecResyncInstallation>(queryResult.Errors, UnknownErrorMessage.ForResyncInstallation, nameof(ResyncInstallation));
            }

            var result = new LecResyncInstallation();
            var clientResult = queryResult.Data?.ResyncClient;
            if (clientResult == null)
            {
                result.ErrorMessages.Add("No result was returned for the resync request.");
                result.RequestResult = false;
                return result;
            }

            var success = clientResult.RequestSuccessful;
            if (success == null || success != true)
            {
                result.ErrorMessages.Add("Failed to resync the installation.");
                result.RequestResult = false;
                return result;
            }

            // Both keys are copied before the installation check, so a result that lacks the
            // installation can still carry a ClientKey from ProductSiteId while RequestResult is
            // false.
            result.InstallKey = clientResult.Clients_Client?.Value;
            result.ClientKey = clientResult.ProductSiteId?.Value;
            if (clientResult.Clients_Client == null)
            {
                result.ErrorMessages.Add("No installation was returned for the resync request.");
                result.RequestResult = false;
            }
            else
            {
                // success is known to be true at this point, so this is the same as assigning
                // true.
                result.RequestResult = success;
            }

            return result;
        }

        /// <summary>
        /// The client and install keys from the configuration are sent as strings, together with
        /// the isRefresh flag, in a mutation that returns the sync data.
        /// </summary>
        public LecLicenseToken GetLicenseToken(IGraphQLClient client, CloudConfiguration cloudConfig, bool isRefresh)
        {
            if (cloudConfig == null)
            {
                return new LecLicenseToken { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForGetLicenseToken } };
            }

            var query = GraphQlRequest.GetLicenseToken(cloudConfig.ClientKey.ToString(), cloudConfig.InstallKey.ToString(), isRefresh);
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            var queryResult = client.SendMutationAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecLicenseToken>(queryResult.Errors, UnknownErrorMessage.ForGetLicenseToken, nameof(GetLicenseToken));
            }

            var result = new LecLicenseToken();
            // Missing data or a missing Sync record is logged as an error, unlike the error-array
            // path, which logs a warning.
            var tokenResult = queryResult.Data?.Sync;
            if (tokenResult == null)
            {
                Log("No sync data was returned while requesting the license token.", null, LogLevel.Error);
                result.RequestResult = false;
                result.ErrorMessages.Add("Failed to retrieve the license token.");
                return result;
            }

            result.Token = queryResult.Data.Sync.LicenseTokenWithData;
            result.RequestResult = true;

            return result;
        }

        /// <summary>
        /// Fetches the unprotected credentials and wraps them in a single remote-configuration
        /// entry: agent category, the current LecSettings environment, the
        /// cloud-configuration-settings key, and the converted credential text.
        /// </summary>
        public LecDynamicCredentials RetrieveDynamicCredentials(IGraphQLClient client, CloudConfiguration cloudConfig)
        {
            if (cloudConfig == null)
            {
                return new LecDynamicCredentials { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForRetrieveDynamicSettings } };
            }

            var result = new LecDynamicCredentials();
            var query = GraphQlRequest.RetrieveDynamicCredentials();
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            var queryResult = client.SendQueryAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecDynamicCredentials>(queryResult.Errors, UnknownErrorMessage.ForRetrieveDynamicSettings, nameof(RetrieveDynamicCredentials));
            }

            var credentials = queryResult.Data?.RemoteCredentials;
            // Only the unprotected credentials field decides success; the last-changed value is
            // converted inside the try block below and is not checked for null here.
            if (credentials?.Credentials_UnprotectedCredentials != null)
            {
                var credentialsResult = credentials.Credentials_UnprotectedCredentials.ToString();
                var environment = LecSettings.LecEnvironment;
                // The try block covers the whole initializer, so a FormatException from either the
                // date conversion or the credential conversion gives one invalid-format failure
                // and nothing is added to DynamicCredentials.
                try
                {
                    result.DynamicCredentials.Add(new RemoteConfiguration
                    {
                        LastChanged = Convert.ToDateTime(credentials.Credentials_LastChanged),
                        Category = ConfigurationCategory.Agent,
                        Environment = environment,
                        ConfigurationKey = Constants.CloudConfigurationSettings,
                        ConfigurationValue = ConvertCredentials(credentialsResult)
                    });
                }
                catch (FormatException)
                {
                    result.RequestResult = false;
                    result.ErrorMessages.Add("The dynamic credentials have an invalid format.");
                    return result;

                }

                result.RequestResult = true;
                return result;
            }

            Log("Failed to retrieve the dynamic credentials.", null, LogLevel.Error);
            result.RequestResult = false;
            result.ErrorMessages.Add("Unable to retrieve the dynamic credentials.");
            return result;
        }

        /// <summary>
        /// Passes the credential text through to GetCloudConfigurationJson and returns its result
        /// unchanged.
        /// </summary>
        private static string GetConfigurationValue(string credentials)
        {
            return GetCloudConfigurationJson(credentials);
        }

        /// <summary>
        /// RequestResult here means that newer credentials are available, not just that the call
        /// worked; it compares the server's last-changed time with the caller's lastChanged.
        /// </summary>
        public LecLastChanged NewDynamicCredentialsAvailable(IGraphQLClient client, CloudConfiguration cloudConfig, DateTime? lastChanged)
        {
            if (cloudConfig == null)
            {
                return new LecLastChanged { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForNewDynamicSettingsAvailable } };
            }

            var result = new LecLastChanged();
            var query = GraphQlRequest.NewDynamicCredentialsAvailable();
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            var queryResult = client.SendQueryAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecLastChanged>(queryResult.Errors, UnknownErrorMessage.ForNewDynamicSettingsAvailable, nameof(NewDynamicCredentialsAvailable));
            }

            var credentials = queryResult.Data?.RemoteCredentials;
            if (credentials?.Credentials_LastChanged != null)
            {
                try
                {
                    result.LastChanged = Convert.ToDateTime(credentials.Credentials_LastChanged);
                }
                catch (FormatException)
                {
                    result.RequestResult = false;
                    result.ErrorMessages.Add("The last change date of the dynamic credentials has an invalid format.");
                    return result;

                }

                // True when no earlier time is known or the times differ by more than one whole
                // minute. Example: 10:00:00 against 10:01:30 gives -1.5 minutes, truncated to -1,
                // absolute value 1, so false; against 10:02:00 it gives 2, so true.
                result.RequestResult = !lastChanged.HasValue || Math.Abs(Math.Truncate((lastChanged.Value - result.LastChanged).TotalMinutes)) > 1;
                return result;
            }

            Log("Failed to check for new dynamic credentials.", null, LogLevel.Error);
            result.RequestResult = false;
            result.ErrorMessages.Add("Unable to check for new dynamic credentials.");
            return result;
        }

        /// <summary>
        /// Sends the configuration's push identifier and then checks that the reply names the same
        /// customer before it reads the push state.
        /// </summary>
        public LecInitialPushProgress InitialPushProgress(IGraphQLClient client, CloudConfiguration cloudConfig)
        {
            if (cloudConfig == null)
            {
                return new LecInitialPushProgress { RequestResult = false, ErrorMessages = new List<string> { NoCloudConfigMessage.ForInitialPushProgress } };
            }

            var query = GraphQlRequest.GetInitialPushProgress(cloudConfig.PushIdentifier.ToString());
            client.DefaultRequestHeaders.Remove("Ralvorix-Lecagent-ClientKey");
            client.DefaultRequestHeaders.Add("Ralvorix-Lecagent-ClientKey", "Bearer " + cloudConfig.AccessToken);
            var queryResult = client.SendMutationAsync(query).Result;
            if (queryResult.Errors != null)
            {
                return HandleErrorMessages<LecInitialPushProgress>(queryResult.Errors, UnknownErrorMessage.ForInitialPushProgress, nameof(InitialPushProgress));
            }

            var result = new LecInitialPushProgress();
            var data = queryResult.Data;
            var createCustomerResult = data.CreateCustomer;
            if (createCustomerResult?.State == null)
            {
                result.RequestResult = false;
                result.ErrorMessages.Add("Failed to retrieve the initial push progress.");
                return result;

            }

            var customerId = createCustomerResult.CustomerId;
            // A reply for a different customer is rejected even though its state was present, so
            // progress from another client's push is never reported.
            if (customerId == null || customerId != cloudConfig.PushIdentifier)
            {
                result.RequestResult = false;
                result.ErrorMessages.Add("The initial push progress belongs to an unknown client.");
                return result;
            }

            InitialPushStatus progress = default(InitialPushStatus);
            // The parse ignores letter case, so state text that differs from an InitialPushStatus
            // name only in case still maps to that value; numeric text also parses.
            if (!Enum.TryParse<InitialPushStatus>(createCustomerResult.State.ToString(), true, out progress))
            {
                result.RequestResult = false;
                result.ErrorMessages.Add("The initial push progress has an unknown status.");
                return result;
            }

            result.Status = progress;
            result.RequestResult = true;
            return result;
        }

        /// <summary>
        /// Goes through GetConfigurationValue, which in turn calls GetCloudConfigurationJson, so
        /// all three produce the same value.
        /// </summary>
        private static string ConvertCredentials(string credentials)
        {
            return GetConfigurationValue(credentials);
        }
    }
}
