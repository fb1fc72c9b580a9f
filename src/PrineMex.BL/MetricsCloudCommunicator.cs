/*
 * Sends requests to three HTTP function endpoints and deserializes their JSON replies. Each public
 * call builds a fresh 32-byte key, serializes the request to JSON, encrypts it with that key and
 * zips it. It then posts the result together with the key, which is RSA-encrypted with a
 * configured public key. Transport failures do not throw from the sender. Their message text comes
 * back as the response, and each caller turns the known messages into a WebException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using PrineMex.BL.Proxy;
using PrineMex.Domain.Privacy;
using PrineMex.IBL;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Zipping;
using Newtonsoft.Json;

namespace PrineMex.BL
{
    public class MetricsCloudCommunicator : IMetricsCloudCommunicator
    {
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// When the key setting is blank, the URL has no query string. Otherwise it is passed as
        /// the code query parameter. The other two endpoints follow the same pattern.
        /// </summary>
        private readonly string _whatToSendApiName =
            string.IsNullOrWhiteSpace(AzureSettings.LsServiceSettings.WhatToSendKey)
                ? $"{AzureSettings.LsServiceSettings.FunctionUrl}/api/WhatToSend"
                : $"{AzureSettings.LsServiceSettings.FunctionUrl}/api/WhatToSend?code={AzureSettings.LsServiceSettings.WhatToSendKey}";

        private readonly string _handleResultApiName =
            string.IsNullOrWhiteSpace(AzureSettings.LsServiceSettings.HandleResultsKey)
                ? $"{AzureSettings.LsServiceSettings.FunctionUrl}/api/HandleResult"
                : $"{AzureSettings.LsServiceSettings.FunctionUrl}/api/HandleResult?code={AzureSettings.LsServiceSettings.HandleResultsKey}";

        private readonly string _getNotificationsApiName = string.IsNullOrWhiteSpace(AzureSettings.LsServiceSettings.GetNotificationsKey)
            ? $"{AzureSettings.LsServiceSettings.FunctionUrl}/api/GetNotifications"
            : $"{AzureSettings.LsServiceSettings.FunctionUrl}/api/GetNotifications?code={AzureSettings.LsServiceSettings.GetNotificationsKey}";

        /// <summary>
        /// Matched as substrings of the response text. This works because SendHttpPostRequest
        /// returns a WebException's message in place of a response body.
        /// </summary>
        private readonly List<string> _listOfCommonErrorMessages = new List<string>
        {
            "The remote name could not be resolved", // UserIsOffline message
            "The request was aborted: Could not create SSL/TLS secure channel", // server doesn't have proper SSL port or doesn't have proper TLS handshake/ packets
            "The operation has timed out", // request timeout
        };

        public MetricsCloudCommunicator(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public WhatToSendResponse GetWhatToSend(WhatToSendRequest whatToSendRequest)
        {
            // A new key per call, so no key is shared between requests.
            var randomKeys = GenerateRandomKeys();
            var result = SendHttpPostRequest(_whatToSendApiName, EncryptAndZipJsonObject(whatToSendRequest, randomKeys), randomKeys);
            // Logs at most the first 200 characters of the reply.
            Logging.LogSection(LogSection.ScanServer, LogLevel.Trace, "GetWhatToSendResult: " + new string(result.Take(200).ToArray()));
            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            // A known failure message is rethrown as a WebException carrying that message. Any
            // other transport error text falls through to deserialization.
            if (_listOfCommonErrorMessages.Any(result.Contains)) throw new WebException(_listOfCommonErrorMessages.Find(result.Contains));
            try
            {
                return JsonConvert.DeserializeObject<WhatToSendResponse>(result);
            }
            catch (Exception e)
            {
                // Text that is not JSON becomes a WebException. Any other deserialization
                // exception is swallowed, and the method returns null.
                if (e.Message.Contains("Unexpected character encountered while parsing value"))
                {
                    throw new WebException("Received invalid key from server.\nPlease consult Examplesoft Service Intelligence support.");
                }
            }

            return null;
        }

        public HandleResultsReponse SendResults(HandleResultsRequest handleResultsRequest)
        {
            var randomKeys = GenerateRandomKeys();

            var result = SendHttpPostRequest(_handleResultApiName, EncryptAndZipJsonObject(handleResultsRequest, randomKeys), randomKeys);
            // Unlike GetWhatToSend, the error check runs before the empty check, and
            // deserialization errors are not caught here.
            if (_listOfCommonErrorMessages.Any(result.Contains)) throw new WebException(_listOfCommonErrorMessages.Find(result.Contains));
            return string.IsNullOrEmpty(result)
                ? null
                : JsonConvert.DeserializeObject<HandleResultsReponse>(result);
        }

        public GetNotificationsResponse GetNotifications(GetNotificationsRequest getNotificationsRequest)
        {
            var randomKeys = GenerateRandomKeys();
            Logging.LogSection(LogSection.BackEndServer, LogLevel.Trace,
                "GetNotifications: Setting for function url is: " +
                AzureSettings.LsServiceSettings.FunctionUrl + "/api/GetNotifications");
            var result = SendHttpPostRequest(_getNotificationsApiName, EncryptAndZipJsonObject(getNotificationsRequest, randomKeys), randomKeys);
            if (_listOfCommonErrorMessages.Any(result.Contains)) throw new WebException(_listOfCommonErrorMessages.Find(result.Contains));
            Logging.LogSection(LogSection.BackEndServer, LogLevel.Trace, "GetNotifications: Result is: " + result);
            // NullValueHandling.Ignore leaves properties at their constructed defaults wherever
            // the JSON holds null.
            return string.IsNullOrEmpty(result)
                ? null
                : JsonConvert.DeserializeObject<GetNotificationsResponse>(result,
                    new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore});
        }

        /// <summary>
        /// Posts {"Key": base64 of the RSA-encrypted keys, "Data": base64 of data} as UTF-8 JSON,
        /// and returns the response body. On WebException it returns the exception message, so
        /// callers cannot tell an error text from a body except by matching it.
        /// </summary>
        private string SendHttpPostRequest(string apiUrl, byte[] data, byte[] keys)
        {
            string responseMessage;
            try
            {
                //Convert secret key
                byte[] encryptedKey;
                using (var rsa = new RsaEncryption(AzureSettings.LsServiceSettings.RsaPublicKeyXml))
                    encryptedKey = rsa.Encrypt(keys);

                var request = (HttpWebRequest)WebRequest.Create(apiUrl);

                request.Method = "POST";
                request.ContentType = "application/json";

                var jsonObject = new RequestBody
                {
                    Key = Convert.ToBase64String(encryptedKey),
                    Data = Convert.ToBase64String(data),
                };
                var jsonstring = JsonConvert.SerializeObject(jsonObject);

                // Runs before GetRequestStream, since the proxy must be set before the connection
                // is opened.
                ProxyHelper.InitProxyForRequest(request, _scanConfig.TsysAsServersCache.ThisServer, _scanConfig.CredentialEncryption);

                using (var requestStream = request.GetRequestStream())
                {
                    var postByteData = Encoding.UTF8.GetBytes(jsonstring);

                    requestStream.Write(postByteData, 0, postByteData.Length);
                }


                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    responseMessage = reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                responseMessage = ex.Message;
            }

            return responseMessage;
        }

        private static byte[] GenerateRandomKeys()
        {
            // Two 16-byte GUIDs concatenated, giving a 32-byte key.
            return Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray();
        }
        /// <summary>
        /// The order is serialize, UTF-8 encode, encrypt with randomKeys, then zip the ciphertext.
        /// The receiver has to undo these steps in reverse.
        /// </summary>
        private static byte[] EncryptAndZipJsonObject(object serializable, byte[] randomKeys)
        {
            var inputJsonString = JsonConvert.SerializeObject(serializable);
            var data = Encoding.UTF8.GetBytes(inputJsonString);
            using (var dataEncryption = new DataEncryption(randomKeys))
                return ZippingUtils.Zip(dataEncryption.Encrypt(data));
        }

        /// <summary>
        /// Its property names become the JSON field names Key and Data in the request body.
        /// </summary>
        private sealed class RequestBody
        {
            public string Key { get; set; }
            public string Data { get; set; }
        }
    }
}
