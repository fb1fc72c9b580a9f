/*
 * Reads ChromeOS device inventory from the Google Admin Directory API, using a service-account
 * JSON key that impersonates an admin user, and checks whether such a credential works. Both
 * public entry points first build a ServiceAccountCredential from the key and then a
 * DirectoryService on top of it. Each of the two gets an HTTP client factory that routes through
 * the configured proxy when proxy settings exist. A scan fetches either one device by id or every
 * page of the customer's device list, retrying rate-limit and backend errors with exponential
 * backoff, then maps each Google device into the domain ChromeOs type. Credential checks turn
 * Google, token and parsing failures into CredentialCheckResult values, partly through a table of
 * known error messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Google.Apis.Admin.Directory.directory_v1;
using Google.Apis.Admin.Directory.directory_v1.Data;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Requests;
using Google.Apis.Services;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.ISA;
using Google.Apis.Auth.OAuth2.Responses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Newtonsoft.Json;

namespace PrineMex.SA.ChromeOs
{
   /// <summary>
   /// Keeps no per-call state beyond the two injected dependencies, so every public call rebuilds
   /// the credential and the service from its own arguments.
   /// </summary>
   public sealed class ChromeOsServiceAgent : IChromeOsServiceAgent
   {
      private readonly IClientProxySettingsProvider clientProxySettingsProvider;
      private readonly IHttpClientFactory proxySupportedHttpClientFactory;

      public ChromeOsServiceAgent(IHttpClientFactory proxySupportedHttpClientFactory, IClientProxySettingsProvider clientProxySettingsProvider)
      {
         this.proxySupportedHttpClientFactory = proxySupportedHttpClientFactory ?? throw new ArgumentNullException(nameof(proxySupportedHttpClientFactory));
         this.clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
      }

      /// <summary>
      /// Only the read-only ChromeOS device scope is requested, for every credential built here.
      /// </summary>
      private static readonly string[] ChromeDirectoryApiScopes = new[] { DirectoryService.Scope.AdminDirectoryDeviceChromeosReadonly };

      /// <summary>
      /// Lookup table for IsValidGoogleApiCredential. An entry matches on HTTP code plus the exact
      /// error message, and the first match wins, so of the two 403 entries with the same scopes
      /// message the AuthenticationScopes one is always chosen. The last text of each entry is only
      /// logged as extra guidance and never returned.
      /// </summary>
      private static readonly IReadOnlyList<ErrorMessage> StandardErrorMessages = new List<ErrorMessage>
      {
         new ErrorMessage(400, "Not Valid email for user impersonation in key", CredentialCheckResult.EmailInvalid, string.Empty),
         new ErrorMessage(400, "Unable to read the credential file.", CredentialCheckResult.WrongCredentialFormat, string.Empty),
         new ErrorMessage(401, "invalid_client", CredentialCheckResult.InvalidClient, "Check the OAuth client ID."),
         new ErrorMessage(403, "Request had insufficient authentication scopes.", CredentialCheckResult.AuthenticationScopes, "Authorize the API Client ID with domain-wide delegation to use Scopes: https://www.googleapis.com/auth/admin.directory.device.chromeos.readonly"),
         new ErrorMessage(403, "Forbidden", CredentialCheckResult.Forbidden, "You are not authorized to access the resource requested. Enable the API access in the Developer's Console. / Try another version of the Developer's Console."),
         new ErrorMessage(403, "Admin Directory API has not been used in project", CredentialCheckResult.EmailInvalid, "Wrong email tried"),
         new ErrorMessage(403, "Request had insufficient authentication scopes.", CredentialCheckResult.InsufficientScopes, "This request requires scope(s): https://www.googleapis.com/auth/admin.directory.device.chromeos.readonly"),
         new ErrorMessage(403, "Requests to this API admin method google.apps.admin.directory.v1.chromeosdevices.list are blocked", CredentialCheckResult.NotAllAppsAccessGranted, "See the API guide for guidance on how to find out why your requests are being blocked."),
         new ErrorMessage(429, "User rate limit exceeded", CredentialCheckResult.RateLimited, "The API used in this operation is restricted by quota limit. These quotas protect Google's infrastructure. Also, the quotas help Google ensure fair use of the APIs shared infrastructure. Users can visit Google Cloud console to request more quota for Admin SDK. If you are an Admin SDK API administrator, you can increase the quota limit by visiting the API Console, selecting your project, clicking on the name of the API, and then under Quotas clicking Edit Quotas."),
         new ErrorMessage(500, "Invalid Credential", CredentialCheckResult.TimeSyncIssue, "Please wait a minute and try again")
      }.AsReadOnly();

      /// <summary>
      /// Returns every device of the customer, or only the device with deviceId when one is given.
      /// Any failure is logged and rethrown unchanged to the caller.
      /// </summary>
      public List<Domain.ChromeOs.ChromeOs> ScanChromeOsDevices(string user, string jsonServiceAccount, string deviceId = null)
      {
         try
         {
            Log("Call ScanChromeOsDevices", null, LogLevel.Debug);
            var credential = GetServiceAccountCredential(user, jsonServiceAccount, ChromeDirectoryApiScopes);
            var directoryService = GetDirectoryService(credential);
            Log("Fetch ChromeOs assets", null, LogLevel.Debug);


            // "my_customer" is the Directory API alias for the account of the impersonated admin,
            // so no customer id has to be known here.
            return LoadChromeDevices(directoryService, "my_customer", deviceId);
         }
         catch (Google.GoogleApiException exception)
         {
            // Called only so the matched error and its guidance get logged. Its result is
            // discarded and the original exception is rethrown.
            IsValidGoogleApiCredential(exception);
            throw;
         }
         catch (Exception exception)
         {
            // The message shows the direct inner exception, while the innermost one is attached
            // for the log entry.
            Log($"Scan ChromeOS failed - {exception.InnerException}", exception.GetInnermostException(), LogLevel.Error);
            throw;
         }
      }

      /// <summary>
      /// Checks the inputs in order, then proves the credential by running one unpaged device list
      /// call. That call goes straight to Execute, so unlike scanning it is never retried.
      /// </summary>
      public CredentialCheckResult IsValidCredential(SystemCredential credential, string deviceId = null)
      {
         Log("Call IsValidCredential", null, LogLevel.Debug);
         // A null credential is reported as EmailInvalid, the same result used below for errors
         // that match nothing.
         if (credential == null)
         {
            return CredentialCheckResult.EmailInvalid;
         }

         if (string.IsNullOrWhiteSpace(credential.Username))
         {
            return CredentialCheckResult.MissingEmail;
         }

         if (string.IsNullOrWhiteSpace(credential.JsonKey))
         {
            return CredentialCheckResult.WrongCredentialFormat;
         }

         try
         {
            var serviceAccountCredential = GetServiceAccountCredential(credential.Username, credential.JsonKey, ChromeDirectoryApiScopes);
            var service = GetDirectoryService(serviceAccountCredential);
            // The access token is fetched on this first request, so a bad key, a wrong
            // impersonated user or missing scopes all surface here as exceptions.
            service.Chromeosdevices.List("my_customer").Execute();
            Log("IsValidCredential successful", null, LogLevel.Debug);
            return CredentialCheckResult.Success;
         }
         catch (Google.GoogleApiException googleApiException)
         {
            // Also catches the 400 error raised by GetServiceAccountCredential for JSON that
            // cannot be deserialized, which the table maps to WrongCredentialFormat.
            return IsValidGoogleApiCredential(googleApiException);
         }
         catch (TokenResponseException tokenResponseException)
         {
            Log("IsValidCredential failed: " + tokenResponseException.Error.ErrorDescription, null, LogLevel.Error);
            // An "invalid_grant" answer from the token endpoint maps to InvalidClient; every other
            // token error maps to CouldNotObtainToken.
            return tokenResponseException.Error.Error == "invalid_grant"
               ? CredentialCheckResult.InvalidClient
               : CredentialCheckResult.CouldNotObtainToken;
         }
         catch (Exception exception)
         {
            // Matches on the trimmed message of the innermost exception. Only two exact texts get
            // their own result, and anything else falls back to EmailInvalid.
            var message = exception.GetInnermostExceptionMessage()?.Trim();
            if (message == "No such identity 118473819395939100356")
            {
               Log("No such identity 118473819395939100356", null, LogLevel.Debug);
               return CredentialCheckResult.DelegateNotObtained;
            }

            if (message == "No key could be detected.")
            {
               Log("IsValidCredential failed: No key could be detected.", null, LogLevel.Error);
               return CredentialCheckResult.InvalidCredentials;
            }

            return CredentialCheckResult.EmailInvalid;
         }
      }

      #region Private methods

      /// <summary>
      /// Deserializes the JSON key, then builds a credential that signs as the key's client email
      /// while acting as username, with the given scopes and the proxy-aware HTTP factory.
      /// </summary>
      private ServiceAccountCredential GetServiceAccountCredential(string username, string jsonServiceAccount, IEnumerable<string> scopes)
      {
         Log("Call GetServiceAccountCredential", null, LogLevel.Debug);
         PersonalServiceAccountCredential serviceAccountCredential;
         try
         {
            serviceAccountCredential = JsonConvert.DeserializeObject<PersonalServiceAccountCredential>(jsonServiceAccount);
         }
         catch
         {
            // Any deserialization failure is replaced by a GoogleApiException with code 400 and
            // Error.Message "Unable to read the credential file.", so callers classify it through
            // the same error table as real API errors.
            var exception = NewGoogleApiException("Not Valid email for user impersonation in key", "Unable to read the credential file.", 400);
            Log(exception.Error.Message, exception.GetInnermostException(), LogLevel.Error);
            throw exception;
         }


         // FromPrivateKey loads the PEM private key from the deserialized JSON into the
         // initializer; that key signs the token requests made for the impersonated user.
         var serviceAccountCredentialInitializer = new ServiceAccountCredential.Initializer(serviceAccountCredential.ClientEmail)
         {
            User = username,
            Scopes = scopes,
            HttpClientFactory = GetHttpClientFactory()
         }.FromPrivateKey(serviceAccountCredential.PrivateKey);


         var result = new ServiceAccountCredential(serviceAccountCredentialInitializer);
         Log("GetServiceAccountCredential successful", null, LogLevel.Debug);

         return result;
      }

      /// <summary>
      /// The message argument becomes the exception text, while details becomes Error.Message,
      /// which is the field IsValidGoogleApiCredential matches against.
      /// </summary>
      private static Google.GoogleApiException NewGoogleApiException(string message, string details, int code)
      {
         return new Google.GoogleApiException(message, details)
         {
            Error = new RequestError
            {
               Code = code,
               Message = details
            }
         };
      }

      /// <summary>
      /// The credential serves as the HTTP client initializer, so every request from this service
      /// carries its access token. GetHttpClientFactory is called again here, so proxy settings are
      /// read once for the credential and once for the service.
      /// </summary>
      private DirectoryService GetDirectoryService(ServiceAccountCredential credential)
      {
         Log("Call GetDirectoryService", null, LogLevel.Debug);
         var directoryServiceInitializer = new BaseClientService.Initializer
         {
            HttpClientInitializer = credential,
            HttpClientFactory = GetHttpClientFactory()
         };

         Log("GetDirectoryService successful", null, LogLevel.Debug);
         return new DirectoryService(directoryServiceInitializer);
      }

      /// <summary>
      /// Fetches all raw devices first and then maps them, so nothing is returned until every page
      /// has loaded.
      /// </summary>
      private static List<Domain.ChromeOs.ChromeOs> LoadChromeDevices(DirectoryService service, string customerId, string deviceId)
      {
         return LoadChromeDevices(ChromeDevices(service, customerId, deviceId));
      }

      /// <summary>
      /// Maps each Google device field by field into a new domain object, keeping the order of the
      /// source.
      /// </summary>
      private static List<Domain.ChromeOs.ChromeOs> LoadChromeDevices(IEnumerable<ChromeOsDevice> chromeDevices)
      {
         var chromeOsDevices = new List<Domain.ChromeOs.ChromeOs>();
         foreach (var chrome in chromeDevices)
         {
            Log($"Load device info for ChromeOs with id {chrome.DeviceId}", null, LogLevel.Debug);
            // MAC addresses are upper-cased and get a colon after every two word characters that
            // are followed by another one. For example, "a1b2c3d4e5f6" becomes
            // "A1:B2:C3:D4:E5:F6", and a null address stays null.
            var chromeOsDevice = new Domain.ChromeOs.ChromeOs
            {
               AnnotatedAssetId = chrome.AnnotatedAssetId,
               AnnotatedLocation = chrome.AnnotatedLocation,
               AnnotatedUser = chrome.AnnotatedUser,
               BootMode = chrome.BootMode,
               DeviceId = chrome.DeviceId,
               EthernetMacAddress = chrome.EthernetMacAddress != null ? Regex.Replace(chrome.EthernetMacAddress.ToUpper(), "(\\w{2})(?=\\w)", "$1:") : null,
               FirmwareVersion = chrome.FirmwareVersion,
               LastEnrollmentTime = chrome.LastEnrollmentTime,
               LastSync = chrome.LastSync,
               MacAddress = chrome.MacAddress != null ? Regex.Replace(chrome.MacAddress.ToUpper(), "(\\w{2})(?=\\w)", "$1:") : null,
               Meid = chrome.Meid,
               Model = chrome.Model,
               Notes = chrome.Notes,
               OrderNumber = chrome.OrderNumber,
               OrgUnitPath = chrome.OrgUnitPath,
               OsVersion = chrome.OsVersion,
               PlatformVersion = chrome.PlatformVersion,
               SerialNumber = chrome.SerialNumber,
               Status = chrome.Status.UpperFirst(),
               SupportEndDate = chrome.SupportEndDate,
               SystemRamTotal = chrome.SystemRamTotal,
               WillAutoRenew = chrome.WillAutoRenew
            };

            // Each nested collection is mapped by a helper that returns an empty list, never null,
            // when the source data is missing.
            chromeOsDevice.Volumes = LoadDiskVolume(chrome.DiskVolumeReports);
            Log("Volumes has been loaded", null, LogLevel.Debug);

            chromeOsDevice.RecentUsers = LoadRecentUser(chrome.RecentUsers);
            Log("RecentUsers has been loaded", null, LogLevel.Debug);

            chromeOsDevice.ActiveTimeRanges = LoadActiveTimeRange(chrome.ActiveTimeRanges);
            Log("ActiveTimeRanges has been loaded", null, LogLevel.Debug);

            chromeOsDevice.ChromeOsTpms = LoadChromeOsTpm(chrome.TpmVersionInfo);
            Log("TPM has been loaded", null, LogLevel.Debug);

            chromeOsDevices.Add(chromeOsDevice);
            Log($"Load device info for ChromeOs with id {chrome.DeviceId} successful", null, LogLevel.Debug);
         }

         return chromeOsDevices;
      }

      /// <summary>
      /// Wraps the single TPM record in a list: one element when the device reports TPM data, none
      /// otherwise.
      /// </summary>
      private static List<ChromeOsTpm> LoadChromeOsTpm(ChromeOsDevice.TpmVersionInfoData chromeTpmVersionInfo)
      {
         Log($"Load loadTpm for ChromeOS", null, LogLevel.Debug);
         var result = new List<ChromeOsTpm>();
         var chromeOsTpm = new ChromeOsTpm();
         if (chromeTpmVersionInfo != null)
         {
            chromeOsTpm.Family = chromeTpmVersionInfo.Family;
            chromeOsTpm.FirmwareVersion = chromeTpmVersionInfo.FirmwareVersion;
            chromeOsTpm.ManufacturerCode = chromeTpmVersionInfo.Manufacturer;
            chromeOsTpm.SpecLevel = chromeTpmVersionInfo.SpecLevel;
            chromeOsTpm.ModelNumber = chromeTpmVersionInfo.TpmModel;
            chromeOsTpm.VendorSpecific = chromeTpmVersionInfo.VendorSpecific;
            result.Add(chromeOsTpm);
         }

         return result;
      }

      private static List<ChromeOsActiveTimeRange> LoadActiveTimeRange(IList<ChromeOsDevice.ActiveTimeRangesData> chromeActiveTimeRanges)
      {
         var result = new List<ChromeOsActiveTimeRange>();
         Log($"Load LoadActiveTimeRange for ChromeOS", null, LogLevel.Debug);

         // Devices without reported active time give an empty list rather than null.
         if (chromeActiveTimeRanges == null)
         {
            return result;
         }

         foreach (var timeRange in chromeActiveTimeRanges)
         {
            var activeTimeRange = new ChromeOsActiveTimeRange
            {
               ActiveTime = timeRange.ActiveTime,
               Date = Convert.ToDateTime(timeRange.Date)
            };
            result.Add(activeTimeRange);
         }

         return result;
      }

      /// <summary>
      /// Copies only the email and type of each recent user, in source order.
      /// </summary>
      private static List<ChromeOsRecentUser> LoadRecentUser(IList<ChromeOsDevice.RecentUsersData> chromeRecentUsers)
      {
         var result = new List<ChromeOsRecentUser>();
         Log($"Load ChromeOsRecentUsers for ChromeOS", null, LogLevel.Debug);
         if (chromeRecentUsers == null)
         {
            return result;
         }

         foreach (var recentUser in chromeRecentUsers)
         {
            var chromeOsRecentUser = new ChromeOsRecentUser
            {
               Email = recentUser.Email,
               Type = recentUser.Type
            };
            result.Add(chromeOsRecentUser);
         }

         return result;
      }

      /// <summary>
      /// Flattens the volumes of every disk report into one list, so the result no longer records
      /// which report a volume came from.
      /// </summary>
      private static List<ChromeOsVolume> LoadDiskVolume(IList<ChromeOsDevice.DiskVolumeReportsData> chromeDiskVolumeReports)
      {
         var result = new List<ChromeOsVolume>();
         Log($"Load ChromeOsDiskVolumeReports for ChromeOS", null, LogLevel.Debug);
         if (chromeDiskVolumeReports == null)
         {
            return result;
         }

         foreach (var diskVolumeReport in chromeDiskVolumeReports)
         {
            foreach (var volumeInfo in diskVolumeReport.VolumeInfo)
            {
               var volume = new ChromeOsVolume
               {
                  VolumeId = volumeInfo.VolumeId,
                  StorageFree = volumeInfo.StorageFree,
                  StorageTotal = volumeInfo.StorageTotal
               };
               result.Add(volume);
            }
         }

         return result;
      }

      /// <summary>
      /// Returns a list in both modes so the mapping code is shared. A deviceId lookup gives one
      /// element; otherwise the list holds every device across all pages.
      /// </summary>
      private static List<ChromeOsDevice> ChromeDevices(DirectoryService service, string customerId, string deviceId)
      {
         var result = new List<ChromeOsDevice>();
         // A null or empty deviceId both mean "list all devices".
         if (!string.IsNullOrEmpty(deviceId))
         {
            // Exhausted retries throw, so no null entry is added.
            var chromeDevice = Request(service.Chromeosdevices.Get(customerId, deviceId));
            Log($"ChromeOS with id {deviceId} has been loaded", null, LogLevel.Debug);

            result.Add(chromeDevice);
            Log($"Load ChromeOs completed", null, LogLevel.Debug);
            return result;
         }

         // The same request object is reused for every page; only its PageToken changes between
         // calls.
         var chromeDeviceList = service.Chromeosdevices.List(customerId);
         var chromeOsDevices = Request(chromeDeviceList);
         Log($"Chromeosdevices request executed", null, LogLevel.Debug);

         // An empty or missing first page ends the scan at once, and its next-page token is not
         // followed.
         if (chromeOsDevices.Chromeosdevices != null && chromeOsDevices.Chromeosdevices.Count > 0)
         {
            var pageToken = chromeOsDevices.NextPageToken;
            result.AddRange(chromeOsDevices.Chromeosdevices);

            // The test reads the token of the latest response, so the loop stops after the first
            // page without a NextPageToken. For example, pages returning tokens A, B and then none
            // cost three requests in total.
            while (!string.IsNullOrEmpty(chromeOsDevices.NextPageToken))
            {
               chromeDeviceList.PageToken = pageToken;

               chromeOsDevices = Request(chromeDeviceList);

               pageToken = chromeOsDevices.NextPageToken;
               result.AddRange(chromeOsDevices.Chromeosdevices);
            }

            Log($"{result.Count} chromeOs has been load", null, LogLevel.Debug);
         }

         else
         {
            Log($"No chromeOs on the list", null, LogLevel.Debug);
         }

         return result;
      }

      /// <summary>
      /// Runs a request with up to 5 attempts, retrying only rate-limit and backend errors; if
      /// the last attempt fails, its exception is rethrown.
      /// </summary>
      private static T Request<T>(Google.Apis.Requests.IClientServiceRequest<T> request) where T : class
      {
         var backoffRetries = 5;
         T result = null;

         for (var backoffRetry = 0; backoffRetry < backoffRetries; backoffRetry++)
         {
            try
            {
               result = request.Execute();
               return result;
            }
            catch (Google.GoogleApiException exception)
            {
               // Retries only while attempts remain and the error is transient. On the fifth
               // attempt (index 4) the first test fails, so the rethrow comes without a backoff
               // sleep. Exceptions that are not GoogleApiException skip this catch and propagate
               // at once.
               var shouldRetry = backoffRetry < backoffRetries - 1 && IsInvalidGoogleApiRequestMethod(exception, backoffRetry);

               if (!shouldRetry)
               {
                  throw;
               }
            }
         }

         return result;
      }

      /// <summary>
      /// Returns true for a retryable error, after sleeping: 403 or 429 with reason
      /// rateLimitExceeded, or 500 with backendError. The reason is compared case-insensitively
      /// against the first listed error only.
      /// </summary>
      private static bool IsInvalidGoogleApiRequestMethod(Google.GoogleApiException googleException, int backoffRetry)
      {
         const string rateLimit = "rateLimitExceeded";
         const string backendError = "backendError";

         if ((googleException.Error.Code == 403 && string.Equals(googleException.Error.Errors[0].Reason, rateLimit, StringComparison.InvariantCultureIgnoreCase)) ||
             (googleException.Error.Code == 500 && string.Equals(googleException.Error.Errors[0].Reason, backendError, StringComparison.InvariantCultureIgnoreCase)) ||
             (googleException.Error.Code == 429 && string.Equals(googleException.Error.Errors[0].Reason, rateLimit, StringComparison.InvariantCultureIgnoreCase)))
         {
            var random = new Random();
            var randomNumberMilliseconds = random.Next(1000);
            // The wait is 2^attempt seconds plus 0–999 ms of jitter. Attempts 0 to 3 sleep about
            // 1, 2, 4 and 8 seconds, so the fifth try starts at least 15 seconds, and under 19,
            // after the first one fails.
            var exponentialBackoffSeconds = (int)Math.Pow(2, backoffRetry);
            Thread.Sleep(new TimeSpan(0, 0, 0, exponentialBackoffSeconds, randomNumberMilliseconds));
            return true;
         }

         return false;
      }
      #endregion

      /// <summary>
      /// Sends every message of this agent to the ChromeOsAgent log section.
      /// </summary>
      private static void Log(string message, Exception exception, LogLevel level)
      {
         Logging.LogSection(LogSection.ChromeOsAgent, level, exception, message);
      }

      /// <summary>
      /// Removes the impersonation phrase from the API message, then looks up the table by code and
      /// the exact remaining text; no match gives EmailInvalid. For example, the error raised for
      /// unreadable JSON has code 400 and message "Unable to read the credential file.", which
      /// gives WrongCredentialFormat.
      /// </summary>
      private static CredentialCheckResult IsValidGoogleApiCredential(Google.GoogleApiException googleApiException)
      {
         var message = googleApiException.Error.Message.Replace("Not Valid email for user impersonation in key", string.Empty);
         Log($"IsValidCredential failed: {message} - Code {googleApiException.Error.Code}", null, LogLevel.Error);
         var errorMessage = StandardErrorMessages.FirstOrDefault(error => error.ErrorMsg == message && error.ErrorCode == googleApiException.Error.Code);

         if (errorMessage == null)
         {
            return CredentialCheckResult.EmailInvalid;
         }

         Log($"Additional info: {errorMessage.LoggingMessage}", null, LogLevel.Error);

         return errorMessage.CredentialCheckResult;
      }
      /// <summary>
      /// Returns null when no proxy settings are configured, which leaves the Google library to use
      /// its default factory. Otherwise the settings just read are handed to the new factory, so it
      /// does not fetch them again.
      /// </summary>
      private ProxySupportedGoogleHttpClientFactory GetHttpClientFactory()
      {
         var clientProxySettings = clientProxySettingsProvider.GetClientProxySettings();
         ProxySupportedGoogleHttpClientFactory result = null;
         if (clientProxySettings != null)
         {
            Log($"proxy settings are found", null, LogLevel.Debug);
            result = new ProxySupportedGoogleHttpClientFactory(proxySupportedHttpClientFactory, clientProxySettingsProvider, clientProxySettings);
         }

         return result;
      }
   }
}
