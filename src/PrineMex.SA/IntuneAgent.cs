/*
 * Collects an inventory of Intune-managed devices and detected apps from Microsoft Graph, and
 * checks Intune credentials. ScanIntuneContainer gets a token with the user's name and password,
 * then fetches devices and apps at the same time over one shared client. It then fetches each
 * device's action results and each app's device list in parallel, up to eight requests at once.
 * Converters copy the Graph models into the domain types. IsValidCredential runs the same token
 * step and a one-device fetch, and maps each kind of failure to a CredentialCheckResult. Every
 * network call blocks, so each public method returns only after all its requests are done.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PrineMex.Domain.Intune;
using System.Linq;
using Newtonsoft.Json.Linq;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Domain;
using System.Globalization;
using PrineMex.ISA;
using PrineMex.Utilities.HttpClient;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.Graph;
using System.Collections.Concurrent;
using PrineMex.Utilities.ELinq;
using DeviceActionResult = PrineMex.Domain.Intune.DeviceActionResult;
using IHttpClientFactory = PrineMex.Utilities.HttpClient.IHttpClientFactory;
using LogLevel = PrineMex.Utilities.Logging.LogLevel;

namespace PrineMex.SA;

/// <summary>
/// Has no state beyond the client factory, so one instance can serve many scans; each call creates
/// and disposes its own HTTP client.
/// </summary>
public class IntuneAgent : IIntuneAgent
{
    private readonly IHttpClientFactory httpClientFactory;

    public IntuneAgent(IHttpClientFactory httpClientFactory)
    {
        // Fails at construction rather than on the first scan if no factory is supplied.
        this.httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
    }

    /// <summary>
    /// Returns null, never an exception, on any failure: token errors, HTTP errors, parse errors
    /// and faulted tasks all land in the catch below and are logged.
    /// </summary>
    public IntuneContainer ScanIntuneContainer(string email, string appId, string password)
    {
        try
        {
            Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, "Scanning Intune Container for application ID(" + appId + ") and user(" + email + ") ...");
            string accessToken = GetAccessToken(email, appId, password);
            using IHttpClient httpClient = httpClientFactory.CreateClient(LogSection.INTUNE).SetAuthorization("Bearer", accessToken).AddAcceptHeader("application/json").AddHeader("client", appId);
            // The two tasks are started before either is awaited, so the device and app listings
            // download at the same time.
            Task<List<IntuneDevice>> intuneDevices = GetDevices(httpClient);
            Task<List<DetectedApp>> intuneApps = GetApps(httpClient);
            // If either task faults, WaitAll throws an AggregateException that goes straight to
            // the outer catch, so a partial container is never returned.
            Task.WaitAll(intuneDevices, intuneApps);
            ConcurrentDictionary<string, List<DeviceActionResult>> deviceActionResults = new ConcurrentDictionary<string, List<DeviceActionResult>>();
            // Distinct IDs mean one request per device even if the listing repeats a device. Each
            // worker blocks on .Result, so at most eight action-result requests are in flight.
            // With 20 unique devices, about three batches of eight, eight and four run.
            Parallel.ForEach(intuneDevices.Result.Select((IntuneDevice d) => d.IntuneId).Distinct(), new ParallelOptions
            {
                MaxDegreeOfParallelism = 8
            }, delegate (string intuneId)
            {
                // Keys are distinct here, so TryAdd always succeeds. A failed request throws out
                // of Parallel.ForEach as an AggregateException and aborts the whole scan.
                deviceActionResults.TryAdd(intuneId, GetDeviceActionResults(httpClient, intuneId).Result);
            });
            // Skips linking when no device produced a result. This happens when the device list is
            // empty.
            if (!deviceActionResults.IsNullOrEmpty())
            {
                // Must run before the container is built. The linked lists are stored on the same
                // IntuneDevice objects that go into IntuneDevices.
                LinkDeviceActionResultWithDevice(intuneDevices.Result, deviceActionResults);
            }
            return new IntuneContainer
            {
                IntuneAccount = email,
                AppId = appId,
                IntuneDevices = intuneDevices.Result,
                IntuneApplications = GetApps(intuneApps.Result, intuneDevices.Result, httpClient)
            };
        }
        catch (Exception innerException)
        {
            // Logs the innermost message, because failures from parallel and blocking calls
            // usually arrive wrapped in one or more AggregateExceptions.
            Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, innerException, "Could not scan Intune container: " + innerException.GetInnermostExceptionMessage());
            return null;
        }
    }

    private static string GetAccessToken(string email, string appId, string password)
    {
        // Uses the ADAL username/password flow against the multi-tenant "organizations" authority,
        // with Graph as the resource. GetAwaiter().GetResult() rethrows the original exception,
        // not an AggregateException, which lets IsValidCredential catch AdalServiceException
        // directly. A null result gives a null token.
        return new AuthenticationContext("https://login.microsoftonline.com/organizations").AcquireTokenAsync("https://graph.microsoft.com", appId, new UserPasswordCredential(email, password)).GetAwaiter().GetResult()?.AccessToken;
    }

    /// <summary>
    /// Attaches each fetched action-result list to the device whose IntuneId matches the dictionary
    /// key. Only the first matching device receives the list, and keys with no matching device are
    /// ignored.
    /// </summary>
    private static void LinkDeviceActionResultWithDevice(IReadOnlyCollection<IntuneDevice> intuneDevices, ConcurrentDictionary<string, List<DeviceActionResult>> deviceActionResults)
    {
        using IEnumerator<KeyValuePair<string, List<DeviceActionResult>>> enumerator = deviceActionResults.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<string, List<DeviceActionResult>> deviceActionResult = enumerator.Current;
            // This is a linear search per key, so the work grows with devices times keys.
            IntuneDevice intuneDevice = intuneDevices.FirstOrDefault((IntuneDevice device) => device.IntuneId == deviceActionResult.Key);
            if (intuneDevice != null)
            {
                intuneDevice.DeviceActionResults = deviceActionResult.Value;
            }
        }
    }

    /// <summary>
    /// Requests a single device with $select=deviceActionResults.
    /// GetContentFromGraphConsoleResponse takes the value of the last top-level property of the
    /// body, and that value is read as the action-result array.
    /// </summary>
    private async Task<List<DeviceActionResult>> GetDeviceActionResults(IHttpClient httpClient, string intuneId)
    {
        Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, "Get DeviceActionResults for: " + intuneId);
        string response = await HttpClient(string.Format("https://graph.microsoft.com/beta/deviceManagement/managedDevices/{0}?$select=deviceActionResults", intuneId), httpClient);
        List<Microsoft.Graph.DeviceActionResult> deviceActionResults = JsonConvert.DeserializeObject<List<Microsoft.Graph.DeviceActionResult>>(GetContentFromGraphConsoleResponse(response));
        Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, $"Received {deviceActionResults.Count} DeviceActionResults for intuneId {intuneId}");
        // A null entry in the array stays null after conversion, since ConvertToDeviceActionResult
        // passes null through.
        return deviceActionResults.Select(ConvertToDeviceActionResult).ToList();
    }

    /// <summary>
    /// Maps a Graph action result to the domain type. The action state enum becomes its name
    /// string. Offsets are reduced with .DateTime, which keeps the local clock time of the offset
    /// without converting it to UTC, unlike the device dates in ConvertToDevice.
    /// </summary>
    private static DeviceActionResult ConvertToDeviceActionResult(Microsoft.Graph.DeviceActionResult deviceActionResult)
    {
        if (deviceActionResult == null)
        {
            return null;
        }
        return new DeviceActionResult
        {
            ActionName = deviceActionResult.ActionName,
            ActionState = deviceActionResult.ActionState?.ToString(),
            LastUpdatedDateTime = deviceActionResult.LastUpdatedDateTime?.DateTime,
            StartDateTime = deviceActionResult.StartDateTime?.DateTime
        };
    }

    private async Task<List<IntuneDevice>> GetDevices(IHttpClient httpClient, bool testOnly = false)
    {
        Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, "Get Devices");
        List<IntuneDevice> devices = new List<IntuneDevice>();
        // The $select list limits the payload to the fields that ConvertToDevice copies. Page size
        // is 500 normally and 1 in test mode.
        string nextPage = string.Format("https://graph.microsoft.com/beta/deviceManagement/managedDevices?{0}&$top={1}", "$select=id,deviceName,model,manufacturer,operatingSystem,deviceEnrollmentType,managementAgent,deviceRegistrationState,configurationManagerClientEnabledFeatures,isEncrypted,complianceState,lastSyncDateTime,managementCertificateExpirationDate,osVersion,serialNumber,userDisplayName,userId,userPrincipalName,emailAddress,phoneNumber,subscriberCarrier,imei,meid,enrolledDateTime,partnerReportedThreatState,wiFiMacAddress,exchangeAccessStateReason,managedDeviceName,freeStorageSpaceInBytes,totalStorageSpaceInBytes,deviceCategoryDisplayName,isSupervised,managedDeviceOwnerType,exchangeAccessState,jailBroken,deviceHealthAttestationState,remoteAssistanceSessionUrl,remoteAssistanceSessionErrorDetails,complianceGracePeriodExpirationDateTime,deviceCategory,activationLockBypassCode,exchangeLastSuccessfulSyncDateTime,androidSecurityPatchLevel,azureADRegistered,easActivated,easDeviceId,easActivationDateTime,azureADDeviceId", testOnly ? 1 : 500);
        // The first request runs outside the try, so a network failure here escapes as its own
        // exception rather than as a CredentialCheckException.
        string response = await HttpClient(nextPage, httpClient);
        bool isFirstPage = true;
        try
        {
            do
            {
                // The first body has already been fetched above, so only later pages are requested
                // inside the loop.
                if (!isFirstPage)
                {
                    response = await HttpClient(nextPage, httpClient);
                }
                isFirstPage = false;
                JObject serverResponse = JObject.Parse(response);
                // Must be read before the body is converted. A missing link ends the loop after
                // this page is added.
                nextPage = serverResponse["@odata.nextLink"]?.Value<string>();
                // A body without a "value" property fails here and is handled by the catch below.
                List<Microsoft.Graph.ManagedDevice> currentDevices = JsonConvert.DeserializeObject<List<Microsoft.Graph.ManagedDevice>>(serverResponse["value"].ToString());
                Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, $"Received {currentDevices.Count} Devices.");
                devices.AddRange(currentDevices.Select(ConvertToDevice).ToList());
            }
            while (!testOnly && !string.IsNullOrEmpty(nextPage));
        }
        catch (Exception)
        {
            // A failure before any device was collected is turned into
            // ApplicationCantAccessResource. A failure on a later page keeps the devices gathered
            // so far and ends paging quietly. For example, if page three fails after two pages of
            // 500, 1000 devices are returned.
            if (devices.Count == 0)
            {
                throw new CredentialCheckException("Could not retrieve any Intune devices.", CredentialCheckResult.ApplicationCantAccessResource);
            }
            Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, "Could not retrieve more devices. Next url: " + nextPage + ". Stop trying to retrieve more devices.");
        }
        // Skipped in test mode, where the per-page log above already shows the single page.
        if (!testOnly)
        {
            Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, $"Received {devices.Count} Devices.");
        }
        return devices;
    }

    /// <summary>
    /// Flattens a Graph ManagedDevice into IntuneDevice. Enum values become their name strings,
    /// nested category fields are copied one by one, and a null input gives null.
    /// </summary>
    private static IntuneDevice ConvertToDevice(Microsoft.Graph.ManagedDevice device)
    {
        if (device == null)
        {
            return null;
        }
        // Each date uses DateTime.MinValue as a "not set" marker and turns it into null. An offset
        // whose UTC time is DateTime.MinValue becomes null, and any other value becomes its UTC
        // DateTime.
        IntuneDevice intuneDevice = new IntuneDevice
        {
            DeviceName = device.DeviceName,
            Model = device.Model,
            Manufacturer = device.Manufacturer,
            SerialNumber = device.SerialNumber,
            ActivationLockBypassCode = device.ActivationLockBypassCode,
            AndroidSecurityPatchLevel = device.AndroidSecurityPatchLevel,
            AzureADDeviceId = device.AzureADDeviceId,
            IsAzureADRegistered = device.AzureADRegistered,
            ComplianceGracePeriodExpirationDateTime = ((device.ComplianceGracePeriodExpirationDateTime?.UtcDateTime == DateTime.MinValue) ? ((DateTime?)null) : device.ComplianceGracePeriodExpirationDateTime?.UtcDateTime),
            IsEasActivated = device.EasActivated,
            EasActivationDateTime = ((device.EasActivationDateTime?.UtcDateTime == DateTime.MinValue) ? ((DateTime?)null) : device.EasActivationDateTime?.UtcDateTime),
            EasDeviceId = device.EasDeviceId,
            EmailAddress = device.EmailAddress,
            EnrolledDateTime = ((device.EnrolledDateTime?.UtcDateTime == DateTime.MinValue) ? ((DateTime?)null) : device.EnrolledDateTime?.UtcDateTime),
            ExchangeLastSuccessfulSyncDateTime = ((device.ExchangeLastSuccessfulSyncDateTime?.UtcDateTime == DateTime.MinValue) ? ((DateTime?)null) : device.ExchangeLastSuccessfulSyncDateTime?.UtcDateTime),
            FreeStorageSpaceInBytes = device.FreeStorageSpaceInBytes,
            IntuneId = device.Id,
            Imei = device.Imei,
            IsEncrypted = device.IsEncrypted,
            IsSupervised = device.IsSupervised,
            JailBroken = device.JailBroken,
            LastSyncDateTime = ((device.LastSyncDateTime?.UtcDateTime == DateTime.MinValue) ? ((DateTime?)null) : device.LastSyncDateTime?.UtcDateTime),
            ManagedDeviceName = device.ManagedDeviceName,
            Meid = device.Meid,
            OperatingSystem = device.OperatingSystem,
            OsVersion = device.OsVersion,
            PhoneNumber = device.PhoneNumber,
            RemoteAssistanceSessionErrorDetails = device.RemoteAssistanceSessionErrorDetails,
            RemoteAssistanceSessionUrl = device.RemoteAssistanceSessionUrl,
            SubscriberCarrier = device.SubscriberCarrier,
            TotalStorageSpaceInBytes = device.TotalStorageSpaceInBytes,
            UserDisplayName = device.UserDisplayName,
            UserId = device.UserId,
            UserPrincipalName = device.UserPrincipalName,
            WiFiMacAddress = device.WiFiMacAddress,
            PartnerReportedThreatState = device.PartnerReportedThreatState?.ToString(),
            ManagedDeviceOwnerType = device.ManagedDeviceOwnerType?.ToString(),
            ExchangeAccessStateReason = device.ExchangeAccessStateReason?.ToString(),
            DeviceCategoryDisplayName = device.DeviceCategoryDisplayName,
            DeviceCategoryDescription = device.DeviceCategory?.Description,
            DeviceCategoryId = device.DeviceCategory?.Id,
            ComplianceState = device.ComplianceState?.ToString(),
            ExchangeAccessState = device.ExchangeAccessState?.ToString(),
            ManagementAgent = device.ManagementAgent?.ToString(),
            DeviceEnrollmentType = device.DeviceEnrollmentType?.ToString(),
            DeviceRegistrationState = device.DeviceRegistrationState?.ToString()
        };
        IntuneDevice result = intuneDevice;
        // The feature flags are copied only when Graph returned the nested object. Otherwise the
        // HasFeature properties keep their defaults.
        ConfigurationManagerClientEnabledFeatures configurationManagerClientEnabledFeatures = device.ConfigurationManagerClientEnabledFeatures;
        if (configurationManagerClientEnabledFeatures != null)
        {
            result.HasFeatureInventory = configurationManagerClientEnabledFeatures.Inventory;
            result.HasFeatureCompliancePolicy = configurationManagerClientEnabledFeatures.CompliancePolicy;
            result.HasFeatureDeviceConfiguration = configurationManagerClientEnabledFeatures.DeviceConfiguration;
            result.HasFeatureModernApps = configurationManagerClientEnabledFeatures.ModernApps;
            result.HasFeatureResourceAccess = configurationManagerClientEnabledFeatures.ResourceAccess;
            result.HasFeatureWindowsUpdateForBusiness = configurationManagerClientEnabledFeatures.WindowsUpdateForBusiness;
        }
        // The health attestation block follows the same rule: its fields are filled only when the
        // object is present.
        DeviceHealthAttestationState deviceHealthAttestationState = device.DeviceHealthAttestationState;
        if (deviceHealthAttestationState != null)
        {
            result.HealthStatusMismatchInfo = deviceHealthAttestationState.HealthStatusMismatchInfo;
            result.AttestationIdentityKey = deviceHealthAttestationState.AttestationIdentityKey;
            result.BitLockerStatus = deviceHealthAttestationState.BitLockerStatus;
            result.BootAppSecurityVersion = deviceHealthAttestationState.BootAppSecurityVersion;
            result.BootDebugging = deviceHealthAttestationState.BootDebugging;
            result.BootManagerSecurityVersion = deviceHealthAttestationState.BootManagerSecurityVersion;
            result.BootManagerVersion = deviceHealthAttestationState.BootManagerVersion;
            result.BootRevisionListInfo = deviceHealthAttestationState.BootRevisionListInfo;
            result.CodeIntegrity = deviceHealthAttestationState.CodeIntegrity;
            result.CodeIntegrityCheckVersion = deviceHealthAttestationState.CodeIntegrityCheckVersion;
            result.CodeIntegrityPolicy = deviceHealthAttestationState.CodeIntegrityPolicy;
            result.ContentNamespaceUrl = deviceHealthAttestationState.ContentNamespaceUrl;
            result.ContentVersion = deviceHealthAttestationState.ContentVersion;
            result.DataExcutionPolicy = deviceHealthAttestationState.DataExcutionPolicy;
            result.DeviceHealthAttestationStatus = deviceHealthAttestationState.DeviceHealthAttestationStatus;
            result.EarlyLaunchAntiMalwareDriverProtection = deviceHealthAttestationState.EarlyLaunchAntiMalwareDriverProtection;
            result.HealthAttestationSupportedStatus = deviceHealthAttestationState.HealthAttestationSupportedStatus;
            // IssuedDateTime gets the same MinValue-to-null handling as the device dates above.
            result.IssuedDateTime = ((deviceHealthAttestationState.IssuedDateTime?.UtcDateTime == DateTime.MinValue) ? ((DateTime?)null) : deviceHealthAttestationState.IssuedDateTime?.UtcDateTime);
            result.LastUpdateDateTime = deviceHealthAttestationState.LastUpdateDateTime;
            result.OperatingSystemKernelDebugging = deviceHealthAttestationState.OperatingSystemKernelDebugging;
            result.OperatingSystemRevListInfo = deviceHealthAttestationState.OperatingSystemRevListInfo;
            result.Pcr0 = deviceHealthAttestationState.Pcr0;
            result.PcrHashAlgorithm = deviceHealthAttestationState.PcrHashAlgorithm;
            result.ResetCount = deviceHealthAttestationState.ResetCount;
            result.RestartCount = deviceHealthAttestationState.RestartCount;
            result.SafeMode = deviceHealthAttestationState.SafeMode;
            result.SecureBoot = deviceHealthAttestationState.SecureBoot;
            result.SecureBootConfigurationPolicyFingerPrint = deviceHealthAttestationState.SecureBootConfigurationPolicyFingerPrint;
            result.TestSigning = deviceHealthAttestationState.TestSigning;
            result.TpmVersion = deviceHealthAttestationState.TpmVersion;
            result.VirtualSecureMode = deviceHealthAttestationState.VirtualSecureMode;
            result.WindowsPE = deviceHealthAttestationState.WindowsPE;
        }
        return result;
    }

    /// <summary>
    /// Fetches the tenant-wide list of detected apps and deserializes them straight into the domain
    /// DetectedApp type. Unlike the device listing, a failure on any page throws and loses the
    /// pages already read.
    /// </summary>
    private async Task<List<DetectedApp>> GetApps(IHttpClient httpClient)
    {
        Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, "Get Applications");
        // Reads every page. The app list is taken from the "value" property of each body.
        List<DetectedApp> apps = new List<DetectedApp>();
        // Requests only the fields that the static GetApps copies into IntuneApplication, plus the
        // id used to look up each app's devices.
        string nextPage = "https://graph.microsoft.com/beta/deviceManagement/detectedApps/?$select=id,displayName,version,sizeInByte,deviceCount";
        do
        {
            string response = await HttpClient(nextPage, httpClient);
            JObject serverResponse = JObject.Parse(response);
            nextPage = serverResponse["@odata.nextLink"]?.Value<string>();
            apps.AddRange(JsonConvert.DeserializeObject<List<DetectedApp>>(serverResponse["value"].ToString()));
        }
        while (!string.IsNullOrEmpty(nextPage));
        Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, string.Format("Received {0} Apps.", apps.Count));
        return apps;
    }

    /// <summary>
    /// Builds one IntuneApplication per detected app. It first fetches, in parallel, the devices
    /// that report each distinct app ID. A null app list gives an empty result without any
    /// requests.
    /// </summary>
    private static List<IntuneApplication> GetApps(IReadOnlyCollection<DetectedApp> intuneApps, IReadOnlyCollection<IntuneDevice> intuneDevices, IHttpClient httpClient)
    {
        Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, "Convert Apps");
        List<IntuneApplication> res = new List<IntuneApplication>();
        if (intuneApps == null)
        {
            return res;
        }
        ConcurrentDictionary<string, List<IntuneDevice>> intuneApplicationMangedDevices = new ConcurrentDictionary<string, List<IntuneDevice>>();
        // This runs up to eight blocking requests at once, one per distinct app ID. A failure in
        // any of them throws out of this method and fails the whole scan.
        Parallel.ForEach(intuneApps.Select((DetectedApp detectedApp) => detectedApp.Id).Distinct(), new ParallelOptions
        {
            MaxDegreeOfParallelism = 8
        }, delegate (string app)
        {
            intuneApplicationMangedDevices.TryAdd(app, GetDevices(app, intuneDevices, httpClient).Result);
        });
        // Iterates the original list, not the distinct IDs. Two entries with the same ID both get
        // the same device list instance.
        foreach (DetectedApp intuneApp in intuneApps)
        {
            IntuneApplication intuneApplication = new IntuneApplication
            {
                IntuneId = intuneApp.Id,
                DeviceCount = intuneApp.DeviceCount,
                DisplayName = intuneApp.DisplayName,
                SizeInByte = intuneApp.SizeInByte,
                Version = intuneApp.Version,
                ManagedDevices = (intuneApplicationMangedDevices.ContainsKey(intuneApp.Id) ? intuneApplicationMangedDevices[intuneApp.Id] : new List<IntuneDevice>(0))
            };
            res.Add(intuneApplication);
        }
        Logging.LogSection(LogSection.INTUNE, LogLevel.DEBUG, "App conversion was completed.");
        return res;
    }

    /// <summary>
    /// Asks Graph for the IDs of the devices that report this app, then swaps each ID for the
    /// matching device object from the scan. An ID with no matching device becomes a null entry in
    /// the list, so the list length follows the response rather than the matches.
    /// </summary>
    private static async Task<List<IntuneDevice>> GetDevices(string intuneId, IReadOnlyCollection<IntuneDevice> intuneDevices, IHttpClient httpClient)
    {
        // Reads a single response; its content is taken from the last top-level property by
        // GetContentFromGraphConsoleResponse.
        string response = await HttpClient(string.Format("https://graph.microsoft.com/beta/deviceManagement/detectedApps/{0}/managedDevices?$select=id", intuneId), httpClient);
        return JsonConvert.DeserializeObject<List<Microsoft.Graph.ManagedDevice>>(GetContentFromGraphConsoleResponse(response)).Select((Microsoft.Graph.ManagedDevice managedDevice) => intuneDevices.FirstOrDefault((IntuneDevice device) => device.IntuneId == managedDevice.Id)).ToList();
    }

    /// <summary>
    /// Performs a GET and returns the body as text regardless of the status code. Callers find an
    /// error body only when parsing fails.
    /// </summary>
    private static async Task<string> HttpClient(string nextPage, IHttpClient httpClient)
    {
        using Task<HttpResponseMessage> responseTask = httpClient.GetAsync(nextPage);
        using Task<HttpResponseMessage> response = Task.Run(() => responseTask);
        // Blocks on .Result until the response arrives, then reads the content asynchronously.
        return await response.Result.Content.ReadAsStringAsync();
    }

    private static string GetContentFromGraphConsoleResponse(string response)
    {
        // The whole body is parsed as a token. Last is the final top-level property, and First is
        // that property's value, which is returned as JSON text. A body that parses to null gives
        // null.
        return ((JToken)JsonConvert.DeserializeObject(response))?.Last?.First?.ToString();
    }

    /// <summary>
    /// Validates the inputs in a fixed order, and the first failed check decides the result. For
    /// example, a credential with no application ID and a blank password returns
    /// InvalidApplicationId. Then it tries a real token fetch and a one-device read.
    /// </summary>
    public CredentialCheckResult IsValidCredential(SystemCredential credential)
    {
        if (credential == null)
        {
            return CredentialCheckResult.GenericError;
        }
        if (!credential.IntuneApplicationId.HasValue)
        {
            return CredentialCheckResult.InvalidApplicationId;
        }
        if (string.IsNullOrWhiteSpace(credential.Username))
        {
            return CredentialCheckResult.InvalidSecretOrUsername;
        }
        if (string.IsNullOrWhiteSpace(credential.Password))
        {
            return CredentialCheckResult.InvalidPassword;
        }
        CredentialCheckResult result;
        // The application ID is formatted with the "D" format and the invariant culture, so the
        // same credential always gives the same client ID string.
        string applicationId = credential.IntuneApplicationId.Value.ToString("D", CultureInfo.InvariantCulture);
        try
        {
            string accessToken = GetAccessToken(credential.Username, applicationId, credential.Password);
            using IHttpClient httpClient = httpClientFactory.CreateClient(LogSection.INTUNE).SetAuthorization("Bearer", accessToken);
            // Any completed fetch counts as Success, including one whose page held zero devices.
            // Failures come back as the exceptions caught below.
            result = ((GetDevices(httpClient, testOnly: true).Result != null) ? CredentialCheckResult.Success : CredentialCheckResult.InvalidApplicationId);
        }
        catch (AdalServiceException e)
        {
            // The branches are tried top to bottom, and the first match wins. An
            // invalid_application_id error is checked before any invalid_client service code, and
            // the access_denied and later checks apply to any status code.
            bool isInvalidClient = e.StatusCode == 400 && string.Equals(e.ErrorCode, "invalid_client", StringComparison.InvariantCultureIgnoreCase);
            if (e.StatusCode == 400 && string.Equals(e.ErrorCode, "invalid_application_id", StringComparison.InvariantCultureIgnoreCase))
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, string.Format("Credential : {0}({2}) was not valid. Message {1}.", credential.Id, credential.Name, credential.IntuneApplicationId));
                result = CredentialCheckResult.InvalidApplicationId;
            }
            else if (isInvalidClient && (e.ServiceErrorCodes?.Contains("700016") ?? false))
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, string.Format("Credential : {0}({2}) was not valid. User {1} not found.", credential.Id, credential.Name, credential.Username));
                result = CredentialCheckResult.InvalidSecretOrUsername;
            }
            else if (isInvalidClient && (e.ServiceErrorCodes?.Contains("700024") ?? false))
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, string.Format("Credential : {0}({2}) was not valid. Authentication failed:  Client is public so neither 'client_assertion' nor 'client_secret' was expected in the request..", credential.Id, credential.Name, credential.IntuneApplicationId));
                result = CredentialCheckResult.InvalidClient;
            }
            else if (isInvalidClient && e.ServiceErrorCodes != null && (e.ServiceErrorCodes.Contains("7000218") || e.ServiceErrorCodes.Contains("0x7000218")))
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, $"Credential : {credential.Id}({credential.Name}) can't access Intune. Possible user hasn't got Intune license.");
                result = CredentialCheckResult.InvalidPassword;
            }
            else if (string.Equals(e.ErrorCode, "access_denied", StringComparison.InvariantCultureIgnoreCase))
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, $"Credential : {credential.Id}({credential.Name}) was not valid. Authentication policy check failed due to customer polices set on the tenant.");
                result = CredentialCheckResult.BlockByConditionalAccess;
            }
            else if (string.Equals(e.ErrorCode, "authentication_canceled", StringComparison.InvariantCultureIgnoreCase))
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, $"Credential : {credential.Id}({credential.Name}) was not valid. User needs to perform interactive authentication.");
                result = CredentialCheckResult.InvalidSecretOrUsername;
            }
            else if (e.Message.ToLowerInvariant().Contains("user strong authentication is required"))
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, string.Format("Credential : {0}({1}) was not valid. Authentication required (User not configured for allow non-interactive login).", credential.Id, credential.Name));
                result = CredentialCheckResult.StrongAuthenticationRequired;
            }
            else
            {
                // Logs the inner exception when there is one, so the log shows the underlying
                // cause rather than the ADAL wrapper.
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, e.InnerException ?? e, $"Credential : {credential.Id}({credential.Name}) was not valid.");
                result = CredentialCheckResult.GenericError;
            }
        }
        catch (AggregateException ex)
        {
            // The == true comparison makes a missing inner exception or message count as no match,
            // so such cases go to TaskExecutionError.
            if (ex.InnerException?.Message?.ToLowerInvariant().Contains("aadsts500011") == true)
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, $"Credential : {credential.Id}({credential.Name}) was not valid. Could not access resource {applicationId}");
                result = CredentialCheckResult.ApplicationCantAccessResource;
            }
            else
            {
                Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, $"Credential : {credential.Id}({credential.Name}, {applicationId}) was not valid. Error: {ex.Message}");
                result = CredentialCheckResult.TaskExecutionError;
            }
        }
        catch (CredentialCheckException ex)
        {
            Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, $"Credential : {credential.Id}({credential.Name}, {applicationId}) was not valid. Error: {ex.Message}");
            result = ex.CredentialCheckResult;
        }
        catch (Exception ex)
        {
            Logging.LogSection(LogSection.INTUNE, LogLevel.ERROR, $"Credential : {credential.Id}({credential.Name}, {applicationId}) was not valid. Error: {ex.Message}");
            result = CredentialCheckResult.TaskExecutionError;
        }
        return result;
    }
}
