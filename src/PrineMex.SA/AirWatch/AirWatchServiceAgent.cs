/*
 * Reads devices, their installed applications, users and organization groups from an AirWatch REST
 * API and assembles them into organization groups; it also checks whether a stored credential can
 * reach that API. Scan first confirms the server's base address answers with an Advanced edition
 * marker. It then pages through devices, filters them by platform and fetches applications per
 * device. Next it fetches users by the devices' user group ids and organization groups by the ids
 * of both devices and users, and finally attaches devices and users to their groups. Scan sends
 * every request through one IHttpClient, waited on synchronously via .Result, and non-success
 * responses go to GetCredentialCheckResult, which logs them and maps the status through a fixed
 * table. Per-item conversion steps catch exceptions and log them at debug level, so a bad record
 * is skipped rather than ending the scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.AirWatch.Dto;
using PrineMex.Domain.Enums;
using PrineMex.ISA;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;

namespace PrineMex.SA.AirWatch
{
    /// <summary>
    /// Holds no per-scan state besides the injected factory; each scan or credential check builds
    /// or receives its own client, and all collections are passed between the static helpers as
    /// arguments.
    /// </summary>
    public class AirWatchServiceAgent : IAirWatchServiceAgent
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public AirWatchServiceAgent(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        /// <summary>
        /// Platforms whose devices PostFilter keeps; a device with a null platform id, or one that
        /// casts to any other enum value, is removed before its applications are fetched.
        /// </summary>
        private static readonly IReadOnlyList<AirWatchPlatform> _platformIdWhiteListToScan = new List<AirWatchPlatform>
        {
            AirWatchPlatform.Ios,
            AirWatchPlatform.Android,
            AirWatchPlatform.Win32,
            AirWatchPlatform.Tizen,
            AirWatchPlatform.Windows7,
            AirWatchPlatform.WindowsRT,
            AirWatchPlatform.Apple,
            AirWatchPlatform.Windows,
        }.AsReadOnly();

        /// <summary>
        /// Maps an HTTP status code to a credential result and a log text for
        /// GetCredentialCheckResult; codes not listed, such as 500, fall through to
        /// InvalidCredential there. Several codes share one result, e.g. 413, 414 and 426 all give
        /// IncorrectPasswordInPlateau.
        /// </summary>
        private static readonly IReadOnlyList<ErrorMessage> _errorMessages = new List<ErrorMessage>
        {
            new ErrorMessage(401, CredentialCheckResult.Unknown, "Unauthorized. Possible causes: AirWatch version not Advanced or higher (AWG001)"),
            new ErrorMessage(402, CredentialCheckResult.InvalidCredential, "HttpStatusCode 402. Something related to EULA not accepted? Please check your user at your AirWatch instance"),
            new ErrorMessage(403, CredentialCheckResult.IncorrectAuthTypeWebAPI, "Forbidden. Ensure the correct authentication type is used. Username / Password needs to be specified, API Key is used in header automatically (AWG003)"),
            new ErrorMessage(404, CredentialCheckResult.IncorrectApiUrl, "Not found. Invalid package installation? Missing or invalid configuration parameter in the WebApi.config file? Check if AirWatch is Advanced or higher (AWG004)"),
            new ErrorMessage(407, CredentialCheckResult.Unknown, "Analytics module not enabled in AirWatch (AWG007)"),
            new ErrorMessage(408, CredentialCheckResult.Unknown, "Analytics module licensing not purchased (AWG008)"),
            new ErrorMessage(413, CredentialCheckResult.IncorrectPasswordInPlateau, "Possible cause: password is incorrect (Plateau)"),
            new ErrorMessage(414, CredentialCheckResult.IncorrectPasswordInPlateau, "Invalid API Key (Plateau)"),
            new ErrorMessage(426, CredentialCheckResult.IncorrectPasswordInPlateau, "Possible cause: username is incorrect (Plateau)"),
            new ErrorMessage(502, CredentialCheckResult.InvalidCredential, "Bad Gateway"),
            new ErrorMessage(503, CredentialCheckResult.CheckIpRestrictions, "Service Unavailable. Something wrong with the API service? (AWG011)"),
            new ErrorMessage(504, CredentialCheckResult.InvalidCredential, "Gateway Timeout"),
        }.AsReadOnly();

        /// <summary>
        /// Returns one entry per organization group that could be fetched, each carrying its
        /// devices and users; deviceId narrows the device fetch to that single device. A
        /// caller-supplied client is used as is and not disposed; otherwise a client is built from
        /// base64Key, serverUrl and apiKey.
        /// </summary>
        public List<AirWatchOrganizationGroup> Scan(string base64Key, string serverUrl, string apiKey, int? deviceId = null, IHttpClient client = null)
        {
            // Records whether the client was created here, so the finally block disposes only
            // clients this method owns.
            bool usingAnyHttpClient = false;

            try
            {
                if (client == null)
                {
                    client = CreateHttpClient(base64Key, serverUrl, apiKey);
                    usingAnyHttpClient = true;
                }

                // The edition check runs before any data request; a non-success answer and a
                // missing marker text both end the scan with an AirWatchException, which the catch
                // below logs at error level and rethrows.
                bool isAdvancedOrHigher = IsAirWatchRunningAdvancedOrHigher(client);

                if (!isAdvancedOrHigher)
                {
                    throw new AirWatchException("AirWatch is not running Advanced or higher");
                }

                List<AirWatchDevice> airWatchdevices = GetAllDevices(client, deviceId);

                if (!airWatchdevices.Any())
                {
                    Log("no AW devices persisted. Stop scanning", LogLevel.Debug);
                    return new List<AirWatchOrganizationGroup>();
                }

                // Only non-null user group ids are looked up, each once; e.g. devices with group
                // ids 7, 7, null and 9 lead to two user requests, for 7 and 9.
                var userGroupIds = airWatchdevices.Select(x => x.UserGroupId).Where(x => x != null).Distinct();

                var airWatchUsers = GetAllUsers(userGroupIds, client, airWatchdevices);

                // Union removes duplicates, so a group holding both a device and a user is
                // requested once, and groups that only users belong to are still fetched.
                var orginazationGroupIds = airWatchdevices.Select(x => x.OrganizationGroupId).Union(airWatchUsers.Select(x => x.OrganizationGroupId)).ToList();

                var airWatchOrganizationGroups = GetAllOrganizationGroup(orginazationGroupIds, client);

                if (!airWatchOrganizationGroups.Any())
                {
                    Log("no AW organization groups perisisted. Stopping scanning", LogLevel.Debug);
                    return new List<AirWatchOrganizationGroup>();
                }

                // Mutates the fetched groups in place and returns the same list.
                airWatchOrganizationGroups = MapToAirWatchOrganizationGroup(airWatchOrganizationGroups, airWatchdevices, airWatchUsers);

                return airWatchOrganizationGroups;
            }
            catch (Exception e)
            {
                // Errors are logged at debug level only when the message contains the cancellation
                // text and not the "AirWatch user" text; all others go to error level. Either way
                // the exception is rethrown unchanged.
                if (!e.Message.Contains("A task was canceled.") || e.Message.Contains("AirWatch user"))
                {
                    // distinguish typical timeout cancel exception from exceptions raised in continuation task
                    Log(e.Message, LogLevel.Error);
                    throw;
                }

                Log(e.Message, e, LogLevel.Debug);
                throw;
            }
            finally
            {
                if (usingAnyHttpClient && client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the first failing check from a fixed order (null credential, then blank ApiURL,
        /// Username, ApiKey) before any network call; Password may be blank. One probe request then
        /// decides: success gives ValidCredentials, a failed status is mapped by
        /// GetCredentialCheckResult, and any thrown exception gives CheckIpRestrictions.
        /// </summary>
        public CredentialCheckResult IsValidCredential(SystemCredential credential, int? deviceId = null)
        {
            if (credential == null)
            {
                return CredentialCheckResult.InvalidCredential;
            }

            if (string.IsNullOrWhiteSpace(credential.ApiURL))
            {
                return CredentialCheckResult.IncorrectApiUrl;
            }

            if (string.IsNullOrWhiteSpace(credential.Username))
            {
                return CredentialCheckResult.IncorrectUsername;
            }

            if (string.IsNullOrWhiteSpace(credential.ApiKey))
            {
                return CredentialCheckResult.IncorrectApiKey;
            }

            CredentialCheckResult result;
            try
            {
                // Builds the Basic token from UTF-8 "username:password"; e.g. username "a" and
                // password "b" give "a:b", encoded as "YTpi".
                var encoding = Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.Username + ":" + credential.Password));

                var client = CreateHttpClient(encoding, credential.ApiURL, credential.ApiKey);

                // With no deviceId the probe asks for one device on page 0, keeping the answer
                // small; with a deviceId it requests that device through the same URL
                // GetDeviceDtos uses for a single device.
                var response = deviceId == null ? client.GetAsync("mdm/devices?page=0&pagesize=1").Result : client.GetAsync($"mdm/devices/{deviceId}?searchBy=deviceid").Result;

                // Passing the credential lets GetCredentialCheckResult add the credential's id and
                // name to its log for table entries marked Unknown.
                result = response.IsSuccessStatusCode ? CredentialCheckResult.ValidCredentials : GetCredentialCheckResult(response, credential);
            }
            catch (HttpRequestException ex)
            {
                Logging.LogSection(LogSection.AirWatch, LogLevel.Error, ex, $"Could not connect to AirWatch using credential id '{credential.Id}' name '{credential.Name}'");
                result = CredentialCheckResult.CheckIpRestrictions;
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.AirWatch, LogLevel.Error, ex, $"Failed to check if credential with Id '{credential.Id}' and Name '{credential.Name}' is valid." + Environment.NewLine + $"Exception message: {ex.GetInnermostExceptionMessage(string.Empty)}" + Environment.NewLine + $"Original exception: {ex.GetInnermostException()}");
                result = CredentialCheckResult.CheckIpRestrictions;
            }

            return result;
        }

        /// <summary>
        /// ToLookup returns an empty sequence for a key with no entries, so a group without devices
        /// or users receives empty lists rather than null. Devices and users are matched to a group
        /// by OrganizationGroupId.
        /// </summary>
        private static List<AirWatchOrganizationGroup> MapToAirWatchOrganizationGroup(List<AirWatchOrganizationGroup> airWatchOrganizationGroups, IEnumerable<AirWatchDevice> airWatchdevices, IEnumerable<AirWatchUser> users)
        {
            var devicesLookUp = airWatchdevices.ToLookup(x => x.OrganizationGroupId);
            var usersLookUp = users.ToLookup(x => x.OrganizationGroupId);

            foreach (var orgGroup in airWatchOrganizationGroups)
            {
                orgGroup.SetAirWatchDevices(devicesLookUp[orgGroup.OrganizationGroupId].ToList());
                orgGroup.SetAirWatchUsers(usersLookUp[orgGroup.OrganizationGroupId].ToList());
            }

            return airWatchOrganizationGroups;
        }

        private static List<AirWatchUser> GetAllUsers(IEnumerable<int?> userGroupIds, IHttpClient client, IEnumerable<AirWatchDevice> airWatchdevices)
        {
            return AsUsers(GetAirWatchDtoUsers(userGroupIds, client), airWatchdevices);
        }

        /// <summary>
        /// Links each user to the devices whose UserGroupId equals the user's Id. A user whose
        /// construction or device lookup throws is logged and left out, so the result may be
        /// shorter than the input.
        /// </summary>
        private static List<AirWatchUser> AsUsers(IEnumerable<AirWatchUserDto> dtoUsers, IEnumerable<AirWatchDevice> airWatchdevices)
        {
            var devicesLookUp = airWatchdevices.ToLookup(x => x.UserGroupId);

            var users = new List<AirWatchUser>();

            Log("Mapping AW users", LogLevel.Debug);

            foreach (var dtoUser in dtoUsers)
            {
                try
                {
                    var user = new AirWatchUser(dtoUser);

                    user.SetAirWatchDevices(devicesLookUp[dtoUser.Id.Value].ToList());

                    users.Add(user);
                }
                catch (Exception ex)
                {
                    Log($"Could not map user with id [{dtoUser.Id.Value}] with uuid [{dtoUser.Uuid}] because of [{ex.Message}]", LogLevel.Debug);
                }
            }

            Log("Mapping AW users finished", LogLevel.Debug);

            return users;
        }

        /// <summary>
        /// Issues one GET per user group id, in input order. A failed status is logged through
        /// GetCredentialCheckResult and its result discarded; thrown exceptions, including JSON
        /// errors, are caught per id, so the list holds only users that were read and parsed.
        /// </summary>
        private static List<AirWatchUserDto> GetAirWatchDtoUsers(IEnumerable<int?> userGroupIds, IHttpClient client)
        {
            var userDtos = new List<AirWatchUserDto>();

            foreach (int? userGroupId in userGroupIds)
            {
                Log($"Start fetching user with id [{userGroupId}]", LogLevel.Debug);
                try
                {
                    using (var response = client.GetAsync($"system/users/{userGroupId}").Result)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string userResponseResult = response.Content.ReadAsStringAsync().Result;

                            Log("HttpResponse was succesful", LogLevel.Debug);

                            var userDto = JsonConvert.DeserializeObject<AirWatchUserDto>(userResponseResult);

                            userDtos.Add(userDto);
                        }
                        else
                        {
                            GetCredentialCheckResult(response, null);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log($"Could not obtain user dto from api with id [{userGroupId}] because of [{e.Message}]", LogLevel.Debug);
                }
            }

            return userDtos;
        }

        private static List<AirWatchOrganizationGroup> GetAllOrganizationGroup(IEnumerable<int> orgGroupIds, IHttpClient client)
        {
            return AsOrganizationGroups(GetAirWatchOrganizationGroupDtos(orgGroupIds, client));
        }

        /// <summary>
        /// A dto whose conversion throws is logged and dropped; the rest keep their input order.
        /// </summary>
        private static List<AirWatchOrganizationGroup> AsOrganizationGroups(IEnumerable<AirWatchOrganizationGroupDto> orgDtos)
        {
            var orgGroups = new List<AirWatchOrganizationGroup>();

            foreach (var dto in orgDtos)
            {
                try
                {
                    Log($"Mapping organization group with id [{dto.Id.Value}], uuid [{dto.Uuid}] to domain", LogLevel.Debug);

                    var group = new AirWatchOrganizationGroup(dto);

                    orgGroups.Add(group);
                }
                catch (Exception e)
                {
                    Log($"Could not map organization group with id [{dto.Id.Value}], uuid [{dto.Uuid}] to domain because of [{e.Message}]", LogLevel.Debug);
                }
            }

            Log("Mapping organization finished", LogLevel.Debug);

            return orgGroups;
        }

        /// <summary>
        /// Unlike the user fetch, no try/catch surrounds each request, so an exception from
        /// GetAsync or from deserializing leaves this method and reaches Scan, which logs and
        /// rethrows it. A non-success status is logged and that id skipped.
        /// </summary>
        private static List<AirWatchOrganizationGroupDto> GetAirWatchOrganizationGroupDtos(IEnumerable<int> orgGroupIds, IHttpClient client)
        {
            var orgGroupDtos = new List<AirWatchOrganizationGroupDto>();

            foreach (int orgGroupId in orgGroupIds)
            {
                Log($"Start fetching organization group with [{orgGroupId}]", LogLevel.Debug);
                using (var response = client.GetAsync($"system/groups/{orgGroupId}").Result)
                {
                    if (response.IsSuccessStatusCode)
                    {
                        Log("HttpResponse was sucessful", LogLevel.Debug);
                        string responseResult = response.Content.ReadAsStringAsync().Result;

                        Log("Start deserializing string to dto", LogLevel.Debug);

                        var orgGroupDto = JsonConvert.DeserializeObject<AirWatchOrganizationGroupDto>(responseResult);

                        orgGroupDtos.Add(orgGroupDto);

                        // Skips the failure logging below, which is reached only for non-success
                        // responses.
                        continue;
                    }

                    GetCredentialCheckResult(response, null);
                }
            }

            return orgGroupDtos;
        }

        private static List<AirWatchDevice> GetAllDevices(IHttpClient client, int? deviceId)
        {
            return GetAirWatchDevices(GetDeviceDtos(client, deviceId), client);
        }

        /// <summary>
        /// A failure while building one device, including a failed application fetch, drops only
        /// that device from the result.
        /// </summary>
        private static List<AirWatchDevice> GetAirWatchDevices(AirWatchDeviceDto airWatchDeviceDto, IHttpClient client)
        {
            if (!airWatchDeviceDto.Devices.Any())
            {
                return new List<AirWatchDevice>();
            }

            var devices = new List<AirWatchDevice>();

            foreach (var device in airWatchDeviceDto.Devices)
            {
                try
                {
                    Log($"Mapping device with id [{device.Id.Value}], macaddress [{device.MacAddress}], uuid [{device.Uuid}] to domain", LogLevel.Debug);

                    var airWatchDevice = new AirWatchDevice(device);

                    // Devices whose platform id is 16 get no application list from the API.
                    // PostFilter has already removed devices with a null platform id, so Value is
                    // present here.
                    if (device.PlatformId.Id.Value != 16)
                    {
                        airWatchDevice.SetDeviceApplications(GetDeviceApplications(client, device));
                    }

                    Log("Mapping device to domain finished", LogLevel.Debug);

                    devices.Add(airWatchDevice);
                }
                catch (Exception e)
                {
                    Log($"Could not map device with id [{device.Id.Value}], uuid [{device.Uuid}] to domain because of [{e.Message}]", LogLevel.Debug);
                }
            }

            Log("Mapping devices to domain finished", LogLevel.Debug);

            return devices;
        }

        /// <summary>
        /// Fetches all pages of applications for one device and converts them; an exception here
        /// propagates to GetAirWatchDevices, which drops the device.
        /// </summary>
        private static List<AirWatchApplication> GetDeviceApplications(IHttpClient client, Device device)
        {
            var appsDto = GetAirWatchDeviceAppDto(device.Id.Value, client);

            return AsDeviceApplications(appsDto);
        }

        /// <summary>
        /// A null dto or null DeviceApps yields an empty list; an app whose conversion throws is
        /// logged and skipped.
        /// </summary>
        private static List<AirWatchApplication> AsDeviceApplications(AirWatchApplicationDto appDtos)
        {
            var apps = new List<AirWatchApplication>();

            if (appDtos?.DeviceApps == null)
            {
                return apps;
            }

            Log("Start mapping device apps", LogLevel.Debug);

            foreach (var dto in appDtos.DeviceApps)
            {
                try
                {
                    var app = new AirWatchApplication(dto);

                    apps.Add(app);
                }
                catch (Exception e)
                {
                    Log("Could not map application with name" + dto.ApplicationName + "because of" + e.Message, LogLevel.Debug);
                }
            }

            Log("Mapping device apps finished", LogLevel.Debug);

            return apps;
        }

        /// <summary>
        /// Page 0 is read from the single-device URL, and its Total and PageSize set the page
        /// count; later pages come from the apps search URL. Integer division decides the count:
        /// Total 250 and PageSize 100 give 2, so pages 1 and 2 follow page 0, three requests in
        /// all. A PageSize of 0 yields no further pages.
        /// </summary>
        private static AirWatchApplicationDto GetAirWatchDeviceAppDto(int deviceId, IHttpClient client)
        {
            var aairWatchApplicationDeviceDto = new AirWatchApplicationDto();
            int page = 0;

            GetDataAirWatchApplicationDto(aairWatchApplicationDeviceDto, page, client, $"mdm/devices/{deviceId}?searchBy=deviceid");

            int totalPages = aairWatchApplicationDeviceDto.PageSize == 0 ? 0 : aairWatchApplicationDeviceDto.Total / aairWatchApplicationDeviceDto.PageSize;
            while (page < totalPages)
            {
                page++;

                GetDataAirWatchApplicationDto(aairWatchApplicationDeviceDto, page, client, $"mdm/devices/{deviceId}/apps/search?page={page}");
            }

            Log($"Succesfully turned into applications list with [{aairWatchApplicationDeviceDto.DeviceApps.Count}] items", LogLevel.Debug);

            return aairWatchApplicationDeviceDto;
        }

        /// <summary>
        /// Without a deviceId the first request asks for page 0 with page size 1, and the Total and
        /// PageSize it reports drive the loop: e.g. Total 3 and PageSize 1 give 3, so search pages
        /// 1, 2 and 3 follow. With a deviceId the single device is added directly and the paging
        /// fields are not set from the response, so whether the loop runs depends on the values the
        /// new dto starts with.
        /// </summary>
        private static AirWatchDeviceDto GetDeviceDtos(IHttpClient client, int? deviceId)
        {
            var airWatchDeviceDto = new AirWatchDeviceDto();
            int page = 0;

            if (deviceId == null)
            {
                GetDataAirWatchDeviceDto(airWatchDeviceDto, page, client, "mdm/devices?page=0&pagesize=1");
            }
            else
            {
                GetDataAirWatchDeviceDto(airWatchDeviceDto, page, client, $"mdm/devices/{deviceId}?searchBy=deviceid", true);
            }

            int totalPages = airWatchDeviceDto.PageSize == 0 ? 0 : airWatchDeviceDto.Total / airWatchDeviceDto.PageSize;
            while (page < totalPages)
            {
                page++;

                GetDataAirWatchDeviceDto(airWatchDeviceDto, page, client, $"mdm/devices/search?page={page}");
            }

            // Filtering happens after all pages are merged, so the logged count is the number
            // kept, not the number the API returned.
            airWatchDeviceDto.Devices = PostFilter(airWatchDeviceDto.Devices);

            Log($"Obtained [{airWatchDeviceDto.Devices.Count}] devices from backend", LogLevel.Debug);

            return airWatchDeviceDto;
        }

        /// <summary>
        /// Removes in place and returns the same list; the null check comes first so Value is read
        /// only when present.
        /// </summary>
        private static List<Device> PostFilter(List<Device> devices)
        {
            devices.RemoveAll(device => device.PlatformId.Id == null || !_platformIdWhiteListToScan.Contains((AirWatchPlatform)device.PlatformId.Id.Value));
            return devices;
        }

        #region http methods

        /// <summary>
        /// Appends to the shared dto rather than returning a new one. A single-device response is
        /// parsed as a bare Device and leaves Total, Page and PageSize untouched; a list response
        /// appends its devices and overwrites those three fields, so after the loop they reflect
        /// the last page read.
        /// </summary>
        private static void GetDataAirWatchDeviceDto(AirWatchDeviceDto airWatchDeviceDto, int page, IHttpClient client, string uriString, bool onlyOneDevice = false)
        {
            Log($"Start gathering airwatch information on page [{page}]", LogLevel.Debug);

            using (var response = client.GetAsync(uriString).Result)
            {
                if (response.IsSuccessStatusCode)
                {
                    string result = response.Content.ReadAsStringAsync().Result;

                    if (onlyOneDevice)
                    {
                        var deviceInformation = JsonConvert.DeserializeObject<Device>(result);

                        airWatchDeviceDto.Devices.Add(deviceInformation);
                    }
                    else
                    {
                        var deviceInformation = JsonConvert.DeserializeObject<AirWatchDeviceDto>(result);

                        airWatchDeviceDto.Devices.AddRange(deviceInformation.Devices);

                        airWatchDeviceDto.Total = deviceInformation.Total;
                        airWatchDeviceDto.Page = deviceInformation.Page;
                        airWatchDeviceDto.PageSize = deviceInformation.PageSize;
                    }
                }
                else
                {
                    GetCredentialCheckResult(response, null);
                }
            }
        }

        /// <summary>
        /// Follows the same merge pattern: apps are appended to the shared dto and each successful
        /// page overwrites the paging fields; a failed page adds nothing and keeps the previous
        /// paging values.
        /// </summary>
        private static void GetDataAirWatchApplicationDto(AirWatchApplicationDto airWatchApplicationDeviceDto, int page, IHttpClient client, string uriString)
        {
            Log($"Start gathering AirWatch information on page [{page}]", LogLevel.Debug);

            using (var response = client.GetAsync(uriString).Result)
            {
                if (response.IsSuccessStatusCode)
                {
                    string result = response.Content.ReadAsStringAsync().Result;

                    var deviceApplication = JsonConvert.DeserializeObject<AirWatchApplicationDto>(result);

                    airWatchApplicationDeviceDto.DeviceApps.AddRange(deviceApplication.DeviceApps);

                    airWatchApplicationDeviceDto.Total = deviceApplication.Total;
                    airWatchApplicationDeviceDto.Page = deviceApplication.Page;
                    airWatchApplicationDeviceDto.PageSize = deviceApplication.PageSize;
                }
                else
                {
                    GetCredentialCheckResult(response, null);
                }
            }
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Sets the process-wide TLS setting first, then builds a client whose base address is
        /// serverUrl. Its requests carry Basic authorization, a JSON accept header with version 1,
        /// and the apiKey in the aw-tenant-code header.
        /// </summary>
        private IHttpClient CreateHttpClient(string base64Key, string serverUrl, string apiKey)
        {
            SetSecurityProtocol();

            return _httpClientFactory.CreateClient(LogSection.AirWatch)
                                     .SetBaseAddress(serverUrl)
                                     .SetAuthorization("Basic", base64Key)
                                     .AddAcceptHeader("application/json;version=1")
                                     .AddHeader("aw-tenant-code", apiKey);
        }

        private static void SetSecurityProtocol()
        {
            // ServicePointManager.SecurityProtocol is static, so this affects every connection the
            // process opens afterwards, not only AirWatch ones.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Logs status and reason, then looks up the status code in _errorMessages and returns the
        /// matching result; e.g. 403 gives IncorrectAuthTypeWebAPI, while 500, not listed, gives
        /// InvalidCredential with no table message logged. Scan helpers pass a null credential and
        /// ignore the return value, using this only for logging.
        /// </summary>
        private static CredentialCheckResult GetCredentialCheckResult(HttpResponseMessage httpResponse, SystemCredential credential)
        {
            Logging.LogSection(LogSection.AirWatch, LogLevel.Error, $"HTTP invalid response, Satus Code='{(int)httpResponse.StatusCode}', Reason='{httpResponse.ReasonPhrase}'");
            ErrorMessage response = _errorMessages.FirstOrDefault(c => c.ErrorCode == (int)httpResponse.StatusCode);
            if (response == null)
            {
                return CredentialCheckResult.InvalidCredential;
            }

            // The credential-specific hint is logged only when a credential is supplied and the
            // entry is marked Unknown, which holds for 401, 407 and 408.
            if (response.CredentialCheckResult == CredentialCheckResult.Unknown && credential != null)
            {
                Logging.LogSection(LogSection.AirWatch, LogLevel.Error, $"AirWatch user for credential id '{credential.Id}' name '{credential.Name}' returned a 401 error. Possible causes: user is a IF* account, and the API version does not support such accounts. Or AirWatch version is not Advanced or higher (AWG001)");
            }

            Logging.LogSection(LogSection.AirWatch, LogLevel.Error, $"Failed to check if credential is valid. {response.LoggingMessage}");
            return response.CredentialCheckResult;
        }

        /// <summary>
        /// Logs without an exception.
        /// </summary>
        private static void Log(string message, LogLevel logLevel)
        {
            Log(message, null, logLevel);
        }

        private static void Log(string message, Exception exception, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.AirWatch, logLevel, exception, message);
        }

        /// <summary>
        /// Sends a GET to the base address itself and looks for the marker text case-insensitively;
        /// a non-success status returns false without logging. Exceptions from the request are not
        /// caught here and reach Scan's catch.
        /// </summary>
        private static bool IsAirWatchRunningAdvancedOrHigher(IHttpClient client)
        {
            bool isAdvancedOrHigher = false;
            using (var response = client.GetAsync(string.Empty).Result)
            {
                if (response.IsSuccessStatusCode)
                {
                    string content = response.Content.ReadAsStringAsync().Result;
                    isAdvancedOrHigher = content.ToLowerInvariant().Contains("advanced wsdl service");
                }
            }

            return isAdvancedOrHigher;
        }

        #endregion
    }
}
