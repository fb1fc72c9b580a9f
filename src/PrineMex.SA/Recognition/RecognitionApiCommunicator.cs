/*
 * Turns a queue of per-device fingerprint data, keyed by MAC address, into a device recognition
 * request and posts it as JSON to the recognition API. It then maps the JSON answer into
 * DeviceRecognition results. GetRecognitionResultsFromQuery builds the query and hands it to the
 * string-returning GetRecognitionResult. That method sends once through SendWithRetryLogic and
 * PrepareAndSendRequest, then passes the outcome to the ResponseResult overload, which either
 * throws, returns, or waits and resends through SheduleRetryTask. The retry count lives on the
 * shared RequestPayload across these recursive calls. The HTTP response stays on ResponseResult
 * until the caller disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PrineMex.Domain;
using PrineMex.Domain.Bonjour;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Recognition;
using PrineMex.ISA.Recognition;
using PrineMex.SA.Recognition.Dtos;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.FeatureToggling;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using Dhcpv4Info = Ralvorix.PassiveScanning.Domain.Dhcpv4Info;
using Dhcpv6Info = Ralvorix.PassiveScanning.Domain.Dhcpv6Info;
using SmbData = Ralvorix.PassiveScanning.Domain.SmbData;
using Upnp = PrineMex.SA.Recognition.Dtos.Upnp;
using DeviceRecognition = PrineMex.Domain.Recognition.DeviceRecognition;

namespace PrineMex.SA.Recognition
{
    public class RecognitionApiCommunicator : IRecognitionApiCommunicator
    {
        private readonly RecognitionApiCommunicatorOptions _options;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IAssetTypeMapper _assetTypeMapper;
        /// <summary>
        /// Omits null members from the request JSON, so fingerprint sections a device lacks are
        /// left out of the payload rather than sent as null.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        public RecognitionApiCommunicator(IAssetTypeMapper assetTypeMapper, IHttpClientFactory httpClientFactory, RecognitionApiCommunicatorOptions options)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            _assetTypeMapper = assetTypeMapper ?? throw new ArgumentNullException(nameof(assetTypeMapper));
        }

        /// <summary>
        /// A fresh GUID tags every log line of one call, so the retry and error logs of one batch
        /// can be matched. The query is built outside the try, so exceptions raised while mapping
        /// the query are not logged here. Both catch blocks rethrow with a bare throw, keeping the
        /// original stack. JsonException is caught first because it is the more specific type. A
        /// non-success reply that is returned rather than thrown yields an empty body, which the
        /// result mapper turns into an empty list when it deserializes to null.
        /// </summary>
        public async Task<IList<DeviceRecognition>> GetRecognitionResultsFromQuery(IDictionary<string, RecognitionInfo> recognitionQueueItems, RecognitionConfiguration config)
        {
            var requestId = Guid.NewGuid();
            var query = MapToDevRecogQuery(recognitionQueueItems);

            try
            {
                var receivedContent = await GetRecognitionResult(query, config, requestId);
                return MapToDevRecogResult(JsonConvert.DeserializeObject<DevRecogResult>(receivedContent));
            }
            catch (JsonException e)
            {
                LogError($"Unable to deserialize recognition api response. RequestId: {requestId}", e);
                throw;
            }
            catch (Exception e)
            {
                LogError($"Failed to process the recognition api request. RequestId: {requestId}",e);
                throw;
            }
        }

        /// <summary>
        /// A null response or a null Devices list gives an empty list. A device without a
        /// Recognition is still added, carrying only its MAC and whatever the asset type mapper
        /// returns for a null type, so the output keeps one entry per returned device.
        /// </summary>
        private IList<DeviceRecognition> MapToDevRecogResult(DevRecogResult response)
        {
            var recogResult = new List<DeviceRecognition>();
            if (response?.Devices is not null)
            {
                foreach (var device in response.Devices)
                {
                    if (device.Recognition is null)
                        Logging.LogSection(LogSection.RecognitionApiCommunicator,LogLevel.Verbose,$"Null Recognition returned from external recognition services for device {device.Mac}");
                    recogResult.Add(MapOutputDevice(device));
                }
            }

            return recogResult;
        }

        /// <summary>
        /// Every field except MacAddress is read through Recognition?, so a null Recognition
        /// produces nulls rather than an exception. The Type string is converted by the injected
        /// asset type mapper, which receives null in that case.
        /// </summary>
        private DeviceRecognition MapOutputDevice(OutputDevice device)
        {
            return new DeviceRecognition
            {
                MacAddress = device.Mac,
                Brand = device.Recognition?.Brand,
                MacVendor = device.Recognition?.MacVendor,
                Model = device.Recognition?.Model,
                Rank = device.Recognition?.Rank,
                RecogType = device.Recognition?.RecogType,
                TypeGroupName = device.Recognition?.TypeGroupName,
                Type = _assetTypeMapper.MapStringToAssetType(device.Recognition?.Type),
                TypeName = device.Recognition?.TypeName,
                OsBuild = device.Recognition?.OsBuild,
                OsName = device.Recognition?.OsName,
                OsVersion = device.Recognition?.OsVer
            };
        }

        /// <summary>
        /// The device MACs are logged only at Trace level. The token travels inside the payload and
        /// MapContent sends it as a header. After the first send, the overload below decides
        /// whether to throw, retry or return. The body is read only on Success; any other returned
        /// outcome gives an empty string. The response is disposed here in every case that reaches
        /// this point, because PrepareAndSendRequest hands ownership of it to ResponseResult.
        /// </summary>
        private async Task<string> GetRecognitionResult(DevRecogQuery query, RecognitionConfiguration config, Guid requestId)
        {
            Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Debug, $"RecognitionApi request {requestId} started.");
            Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Trace, $"RecognitionApi request {requestId}. Devices to recognize: {string.Join(", ", query.Devices.Select(d => d.Mac))}");

            var requestContent = new RequestPayload();
            requestContent.SetJson(JsonConvert.SerializeObject(query, JsonSerializerSettings));
            requestContent.SetToken(config.Token);

            var sender = await SendWithRetryLogic(requestContent, requestId);
            sender = await GetRecognitionResult(requestContent, sender, requestId);
            var receivedContent = string.Empty;
            if (sender.GetFailure() == HttpFailureKind.Success)
            {
                receivedContent = await sender.GetHttpResponse().Content.ReadAsStringAsync();
            }

            sender.GetHttpResponse().Dispose();
            return receivedContent;
        }

        /// <summary>
        /// Checks failures in a fixed order. BadRequest and UnknownException are logged and
        /// returned, so the caller gets an empty body instead of an exception. Unauthorised throws
        /// UnauthorizedException. NotFound covers both a 404 and an HttpRequestException, and
        /// throws NotReachableException. Timeout covers a 504 or a cancelled request, and
        /// ApiBusySoon covers a 503; both are retried. The method recurses on each new response, so
        /// a retry that gets a 401 still throws.
        /// </summary>
        private async Task<ResponseResult> GetRecognitionResult(RequestPayload requestContent, ResponseResult sender, Guid requestId)
        {
            if (sender.GetFailure() == HttpFailureKind.UnknownException || sender.GetFailure() == HttpFailureKind.BadRequest)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Error, GenerateErrorMessageBasedOnErrorType(sender, requestId));
                return sender;
            }

            if (sender.GetFailure() == HttpFailureKind.Unauthorised)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Error, GenerateErrorMessageBasedOnErrorType(sender, requestId));
                throw new UnauthorizedException();
            }

            if (sender.GetFailure() == HttpFailureKind.NotFound)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Error, GenerateErrorMessageBasedOnErrorType(sender, requestId));
                throw new NotReachableException(RecognitionApiSettings.RecognitionApiUrl, sender.GetException());
            }

            if (sender.GetFailure() == HttpFailureKind.Timeout || sender.GetFailure() == HttpFailureKind.ApiBusySoon)
            {
                // The count is raised before the comparison, so MaxRetries bounds total attempts.
                // With MaxRetries = 3: the first failure sets the count to 1 and triggers a retry,
                // the second sets it to 2 and triggers another retry, and the third sets it to 3,
                // which stops retrying. The call then throws below.
                requestContent.SetRetryCount(requestContent.GetRetryCount() + 1);
                if (requestContent.GetRetryCount() < _options.MaxRetries)
                {
                    sender = await SheduleRetryTask(requestContent, sender, requestId);
                    sender = await GetRecognitionResult(requestContent, sender, requestId);
                }
            }

            // Reached with Timeout or ApiBusySoon only when retries are exhausted, since a
            // successful retry changes the failure kind. The "apiBusy" argument distinguishes a
            // 503 from a plain timeout in the thrown exception.
            switch (sender.GetFailure())
            {
                case HttpFailureKind.Timeout:
                    throw new TimeOutException(RecognitionApiSettings.RecognitionApiUrl, sender.GetException(), string.Empty);
                case HttpFailureKind.ApiBusySoon:
                    throw new TimeOutException(RecognitionApiSettings.RecognitionApiUrl, sender.GetException(), "apiBusy");
            }
            return sender;
        }

        /// <summary>
        /// Runs one attempt and turns transport exceptions into failure kinds instead of letting
        /// them escape. TaskCanceledException, raised when the client timeout expires, becomes
        /// Timeout. HttpRequestException becomes NotFound. Other exceptions propagate. The
        /// PerformanceLogging scope writes the "finished" debug line when it is disposed, after
        /// every attempt.
        /// </summary>
        private async Task<ResponseResult> SendWithRetryLogic(RequestPayload requestContent, Guid requestId)
        {
            using (new PerformanceLogging(elapsed => Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Debug, $"RecognitionApi request {requestId} finished")))
            {
                // A new ResponseResult reports Success by default, because Success is the first
                // enum member. The catch blocks below overwrite it whenever the send throws.
                var sender = new ResponseResult();

                try
                {
                    // The content is built fresh for each attempt and disposed once the request
                    // returns. This is why a retry must call MapContent again from the payload
                    // rather than reuse a body.
                    using (var content = MapContent(requestContent))
                    {
                        sender = await PrepareAndSendRequest(content);
                    }
                }
                catch (TaskCanceledException ex)
                {
                    sender.SetFailure(HttpFailureKind.Timeout);
                    sender.SetException(ex);
                }
                catch (HttpRequestException ex)
                {
                    sender.SetFailure(HttpFailureKind.NotFound);
                    sender.SetException(ex);
                }

                return sender;
            }
        }

        /// <summary>
        /// The JSON is sent as UTF-8 with the configured media type. The token is attached as a
        /// header on the content itself, under the header name held in
        /// RecognitionApiSettings.Token.
        /// </summary>
        private static HttpContent MapContent(RequestPayload requestContent)
        {
            return new StringContent(requestContent.GetJson(), Encoding.UTF8, RecognitionApiSettings.MediaType)
            {
                Headers = { { RecognitionApiSettings.Token, requestContent.GetToken() } }
            };
        }

        /// <summary>
        /// A new client is created and disposed for each attempt, with the timeout taken from the
        /// options. The response is not disposed here, because its body is still read later. Any
        /// 2xx code maps to Success. Codes listed in _errors map to their kind, and every other
        /// code, for example 500, maps to UnknownException.
        /// </summary>
        private async Task<ResponseResult> PrepareAndSendRequest(HttpContent body)
        {
            var sender = new ResponseResult();
            using (var httpClient = _httpClientFactory.CreateClient(null).SetTimeOut(TimeSpan.FromSeconds(_options.TimeoutInSec)))
            {
                var httpResponse = await httpClient.PostAsync(RecognitionApiSettings.RecognitionApiUrl, body);
                sender.SetHttpResponse(httpResponse);

                if (httpResponse.IsSuccessStatusCode)
                {
                    sender.SetFailure(HttpFailureKind.Success);
                } 
                else if (_errors.ContainsKey(httpResponse.StatusCode))
                {
                    sender.SetFailure(_errors[httpResponse.StatusCode]);
                } 
                else
                {
                    sender.SetFailure(HttpFailureKind.UnknownException);
                }
            }

            return sender;
        }

        /// <summary>
        /// Computes exponential backoff in seconds, caps it at MaxIntervalInSec, then converts it
        /// to minutes, which may be fractional. With InitialRetryDelayInSec = 30 and
        /// MaxIntervalInSec = 300: retry 1 waits 30 s (0.5 min), retry 2 waits 60 s, retry 3 waits
        /// 120 s, and retry 5 would be 480 s, capped to 300 s (5 min). The failed response is
        /// disposed before waiting, because its result object is replaced by the new attempt.
        /// </summary>
        private async Task<ResponseResult> SheduleRetryTask(RequestPayload query, ResponseResult response, Guid requestId)
        {
            var waitInMinutes = Math.Min(_options.MaxIntervalInSec, Math.Pow(2, query.GetRetryCount() - 1) * _options.InitialRetryDelayInSec) / 60;
            Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Info, $"{GenerateErrorMessageBasedOnErrorType(response, requestId)}.Wait for {waitInMinutes} min.");
            response.GetHttpResponse()?.Dispose();

            await Task.Delay(TimeSpan.FromMinutes(waitInMinutes));
            return await SendWithRetryLogic(query, requestId);
        }

        /// <summary>
        /// Prefers the HTTP status when a response exists, for example "RecognitionApi request
        /// {id}. Response status: ServiceUnavailable (503)". Otherwise, as after a timeout or a
        /// connection failure, it falls back to a text chosen by failure kind.
        /// </summary>
        private static string GenerateErrorMessageBasedOnErrorType(ResponseResult sender, Guid requestId)
        {
            string result;
            var requestMessage = $"RecognitionApi request {requestId}";

            if (sender.GetHttpResponse() is not null)
            {
                var requestStatus = sender.GetHttpResponse().StatusCode;
                result = $"{requestMessage}. Response status: {requestStatus} ({(int)requestStatus})";
            }
            else
            {
                result = MessageByResponseError(sender.GetFailure(), requestMessage);
            }

            return result;
        }

        private static string MessageByResponseError(HttpFailureKind code, string message)
        {
            switch (code)
            {
                case HttpFailureKind.Success:
                    return message + ".Success";
                case HttpFailureKind.Timeout:
                    return message + ".Task was canceled.";
                case HttpFailureKind.NotFound:
                    return message + ".Recognition service not found.";
                case HttpFailureKind.BadRequest:
                    return message + ".Bad Request";
                case HttpFailureKind.Unauthorised:
                    return message + ".Recognition api responded with unauthorized service.";
                case HttpFailureKind.ApiBusySoon:
                    return message + ".Recognition service is busy.";
                default:
                    return message + ".Unknown error.";
            }
        }

        /// <summary>
        /// Only these five status codes get a specific kind. 504 and 503 are retried, 404 and 401
        /// throw, and 400 is returned as a failure without retry.
        /// </summary>
        private static readonly Dictionary<System.Net.HttpStatusCode, HttpFailureKind> _errors = new()
        {
            { System.Net.HttpStatusCode.NotFound, HttpFailureKind.NotFound },
            { System.Net.HttpStatusCode.GatewayTimeout, HttpFailureKind.Timeout },
            { System.Net.HttpStatusCode.ServiceUnavailable, HttpFailureKind.ApiBusySoon },
            { System.Net.HttpStatusCode.BadRequest, HttpFailureKind.BadRequest },
            { System.Net.HttpStatusCode.Unauthorized, HttpFailureKind.Unauthorised }
        };

        /// <summary>
        /// Keeps the dictionary's enumeration order and produces one InputDevice per entry, sized
        /// up front to the entry count.
        /// </summary>
        private DevRecogQuery MapToDevRecogQuery(IDictionary<string, RecognitionInfo> recognitionQueueItems)
        {
            var devices = new List<InputDevice>(recognitionQueueItems.Count);
            devices.AddRange(recognitionQueueItems.Select(MapToInputDevice));
            return GenerateDevRecogQuery(devices);
        }

        /// <summary>
        /// Adds a single network entry with fixed values. Its NUID equals the NUID that
        /// MapToInputDevice puts on every device, which is what ties each device to this network in
        /// the query.
        /// </summary>
        private static DevRecogQuery GenerateDevRecogQuery(IList<InputDevice> devices)
        {
            return new DevRecogQuery
            {
                Devices = devices,
                Networks = new List<InputNetwork>
                {
                    new()
                    {
                        NUID = "fake_1",
                        NetAddress = "192.168.0.0/24",
                        InternetIp = "0.0.0.0",
                        GatewayMac = "00:00:00:00:00:00",
                        GatewayIp = "0.0.0.0",
                        DnsIp = "0.0.0.0"
                    }
                }
            };
        }

        #region DeviceFingerPrint

        /// <summary>
        /// The dictionary key becomes the MAC. A null RecognitionInfo yields a device with only Mac
        /// and NUID. Fingerprints with null Data are dropped once here, so the mappers below need
        /// not check for them. Each mapper catches and logs its own exceptions, so one malformed
        /// fingerprint leaves its section unset without stopping the other sections or the device.
        /// </summary>
        private static InputDevice MapToInputDevice(KeyValuePair<string, RecognitionInfo> queueItem)
        {
            var device = new InputDevice
            {
                Mac = queueItem.Key,
                NUID = "fake_1"
            };

            if (queueItem.Value is null)
            {
                return device;
            }

            device.State = queueItem.Value.State;

            //it is not really clean. used to avoid to check for null everytime
            var deviceFingerPrints = queueItem.Value.DeviceFingerPrints.Where(d => d.Data != null).ToList();
            MapNetBios(deviceFingerPrints, device);
            MapHttpUserAgents(deviceFingerPrints, device);
            MapDhcpv4(deviceFingerPrints, device);
            MapUpnp(deviceFingerPrints, device);
            MapDhcpv6(deviceFingerPrints, device);
            MapBonjour(deviceFingerPrints, device);
            MapSnmp(deviceFingerPrints, device);

            // HTTP server, FTP, SSH, Telnet, open port and SMB fingerprints are added only while
            // this feature toggle is on; otherwise those sections stay unset.
            if (FeatureTogglesProvider.IsDeviceRecognitionExtendedFingerPrintEnabled)
            {
                MapHttpServers(deviceFingerPrints, device);
                MapFtp(deviceFingerPrints, device);
                MapSsh(deviceFingerPrints, device);
                MapTelnet(deviceFingerPrints, device);
                MapOpenTcpPorts(deviceFingerPrints, device);
                MapSmb(deviceFingerPrints, device);
            }

            return device;
        }

        /// <summary>
        /// Takes the first OpenPorts fingerprint in list order, whose Data must be a JSON array of
        /// integers such as [22,80,443]. A JSON null leaves OpenTcpPorts untouched.
        /// </summary>
        private static void MapOpenTcpPorts(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.OpenPorts == d.FingerPrintType)?.Data;
                if (fingerPrint is not null)
                {
                    var openPortInfo = JsonConvert.DeserializeObject<List<int>>(fingerPrint);
                    if (openPortInfo is not null)
                        device.OpenTcpPorts = openPortInfo;
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator,LogLevel.Warning, ex,$"Unable to map OpenTcpPorts finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// Uses the first NetbiosData fingerprint. It fills two places: the device's top-level
        /// Hostname, and a Netbios section holding the domain and the name within it.
        /// </summary>
        private static void MapNetBios(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.NetbiosData == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                var netbiosInfo = JsonConvert.DeserializeObject<NetbiosData>(fingerPrint);
                if (netbiosInfo is null)
                {
                    return;
                }

                device.Hostname = netbiosInfo.HostName;

                device.Netbios = new Dtos.Netbios()
                {
                    Domain = netbiosInfo.Domain,
                    Name = netbiosInfo.NameInDomain
                };
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map netbios finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// From the first SMB fingerprint, only the native OS string is carried into the request.
        /// </summary>
        private static void MapSmb(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.Smb == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                var smb = JsonConvert.DeserializeObject<SmbData>(fingerPrint);
                if (smb is null)
                {
                    return;
                }

                device.Smb = new Dtos.Smb
                {
                    NativeOS = smb.NativeOs
                };
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map smb finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// Unlike most mappers, this picks the DHCPv4 fingerprint with the smallest
        /// CreatedDateTicks, so the earliest recorded one wins when several exist. A JSON null body
        /// makes the property access throw, and that case ends in the warning log.
        /// </summary>
        private static void MapDhcpv4(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.Where(d => FingerPrintType.Dhcpv4Info == d.FingerPrintType).OrderBy(d => d.CreatedDateTicks).FirstOrDefault()?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                var dhcp = JsonConvert.DeserializeObject<Dhcpv4Info>(fingerPrint);

                device.Dhcp = new Dtos.Dhcp()
                {
                    Hostname = dhcp.DhcpHostName,
                    Params = dhcp.DhcpParameters,
                    Vendor = dhcp.DhcpVendor
                };
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map Dhcpv4 finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// The deserialized Snmp object is assigned as is, with no field-by-field copy.
        /// </summary>
        private static void MapSnmp(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.Snmp == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                var snmp = JsonConvert.DeserializeObject<Snmp>(fingerPrint);
                if (snmp is null)
                {
                    return;
                }

                device.Snmp = snmp;
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map Snmp finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// Expects a JSON array with one entry per server and appends each to device.HttpServers.
        /// Ssl is true only for the HTTPS protocol value. The optional list fields stay null when
        /// absent in the source. If an entry throws midway, servers already appended remain on the
        /// device.
        /// </summary>
        private static void MapHttpServers(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.HttpServers == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                var serversInfo = JsonConvert.DeserializeObject<List<HttpInfo>>(fingerPrint);

                foreach (var server in serversInfo)
                {
                    device.HttpServers.Add(new()
                    {
                        Port = server.Port,
                        Ssl = server.HttpProtocol == HTTPProtocol.HTTPS, 
                        Server = server.HttpServer,
                        Title = server.HttpTitle, 
                        Cookies = server.Cookies?.ToList(),
                        HttpsX509Issuers = server.HttpsCertificateIssuers?.ToList(),
                        HttpsX509Subjects = server.HttpsCertificateSubjects?.ToList(), 
                        wwwAuth = server.HttpHeaderWwwAuthenticate?.ToList(),
                        FaviconMD5 = server.FaviconMd5
                    });
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map http servers finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// The raw fingerprint Data is used directly as the FTP banner, without JSON parsing; SSH
        /// and Telnet below do the same.
        /// </summary>
        private static void MapFtp(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.Ftp == d.FingerPrintType)
                    ?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                device.Ftp = new Dtos.Ftp { Banner = fingerPrint };
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map ftp finger prints to device. {device.Mac}");
            }
        }

        private static void MapSsh(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.Ssh == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                device.Ssh = new Dtos.Ssh { Banner = fingerPrint };
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map ssh finger prints to device. {device.Mac}");
            }
        }

        private static void MapTelnet(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.Telnet == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                device.Telnet = new Dtos.Telnet { Banner = fingerPrint };
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map telnet finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// Collects every HttpUserAgent fingerprint, not just the first, one HttpUserAgent per
        /// fingerprint. The result is an empty list when there are none, so this mapper always sets
        /// HttpUserAgents.
        /// </summary>
        private static void MapHttpUserAgents(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                device.HttpUserAgents = deviceFingerPrints
                    .Where(d => FingerPrintType.HttpUserAgent == d.FingerPrintType)
                    .Select(d => new HttpUserAgent { UserAgent = d.Data })
                    .ToList();
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map http user agent finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// The list is sorted by CreatedDateTicks before filtering, so the earliest DHCPv6
        /// fingerprint is chosen. Conversion into the request shape is delegated to
        /// Dhcp6.MapFromDhcp6Info.
        /// </summary>
        private static void MapDhcpv6(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.OrderBy(d => d.CreatedDateTicks).FirstOrDefault(d => FingerPrintType.Dhcpv6Info == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                var dhcp = JsonConvert.DeserializeObject<Dhcpv6Info>(fingerPrint);
                device.Dhcp6 = Dhcp6.MapFromDhcp6Info(dhcp);
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map Dhcpv6 finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// Bonjour is set only when at least one service is present, so a JSON null or an empty
        /// array leaves the section out of the request.
        /// </summary>
        private static void MapBonjour(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrints = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.BonjourServices == d.FingerPrintType)?.Data;
                if (fingerPrints is null)
                {
                    return;
                }

                var services = JsonConvert.DeserializeObject<List<BonjourService>>(fingerPrints);
                if (services is not null && services.Any())
                {
                    device.Bonjour = new Dtos.Bonjour { Services = services };
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map Bonjour finger prints to device. {device.Mac}");
            }
        }

        /// <summary>
        /// The request expects a list of UPnP entries, but only the first UPnP fingerprint is used,
        /// wrapped as a one-item list.
        /// </summary>
        private static void MapUpnp(IEnumerable<DeviceFingerPrint> deviceFingerPrints, InputDevice device)
        {
            try
            {
                var fingerPrint = deviceFingerPrints.FirstOrDefault(d => FingerPrintType.Upnp == d.FingerPrintType)?.Data;
                if (fingerPrint is null)
                {
                    return;
                }

                var upnp = JsonConvert.DeserializeObject<Upnp>(fingerPrint);
                if (upnp is not null)
                {
                    device.Upnp = new List<Upnp> { upnp };
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Warning, ex, $"Unable to map Upnp finger prints to device. {device.Mac}");
            }
        }

        #endregion DeviceFingerPrint

        #region Error_Handling

        /// <summary>
        /// The three exception types thrown by this class's failure handling are logged without a
        /// stack trace, since their message already says what happened. Any other exception is
        /// logged with its full trace.
        /// </summary>
        private static void LogError(string customErrorMessage, Exception exception)
        {
            if (exception is TimeOutException or NotReachableException or UnauthorizedException)
            {
                Logging.LogSectionWithoutAnyStackTrace(LogSection.RecognitionApiCommunicator, LogLevel.Error, exception, customErrorMessage);
            }
            else
            {
                Logging.LogSection(LogSection.RecognitionApiCommunicator, LogLevel.Error, exception, customErrorMessage);
            }
        }

        #endregion Error_Handling

        /// <summary>
        /// Holds the serialized query, the token and the retry count for one request. A single
        /// instance is passed through every retry, which is how the count survives the recursion
        /// between GetRecognitionResult and SheduleRetryTask.
        /// </summary>
        private sealed class RequestPayload
        {
            private string json;
            private string token;
            private int retryCount;

            public string GetJson()
            {
                return json;
            }

            public void SetJson(string value)
            {
                json = value;
            }

            public string GetToken()
            {
                return token;
            }

            public void SetToken(string value)
            {
                token = value;
            }

            public int GetRetryCount()
            {
                return retryCount;
            }

            public void SetRetryCount(int value)
            {
                retryCount = value;
            }
        }

        /// <summary>
        /// Carries the outcome of one attempt: the failure kind, the exception, if one was caught,
        /// and the HTTP response, if one arrived. The response stays owned by this object until the
        /// string-returning GetRecognitionResult or SheduleRetryTask disposes it.
        /// </summary>
        private sealed class ResponseResult
        {
            private HttpFailureKind failure;
            private Exception exception;
            private HttpResponseMessage httpResponse;

            public HttpFailureKind GetFailure()
            {
                return failure;
            }

            public void SetFailure(HttpFailureKind value)
            {
                failure = value;
            }

            public Exception GetException()
            {
                return exception;
            }

            public void SetException(Exception value)
            {
                exception = value;
            }

            public HttpResponseMessage GetHttpResponse()
            {
                return httpResponse;
            }

            public void SetHttpResponse(HttpResponseMessage value)
            {
                httpResponse = value;
            }
        }

        /// <summary>
        /// Success is the first member and therefore the default value, which a new ResponseResult
        /// reports until SetFailure is called.
        /// </summary>
        private enum HttpFailureKind
        {
            Success,
            Timeout,
            NotFound,
            ApiBusySoon,
            BadRequest,
            Unauthorised,
            UnknownException
        }
    }
}
