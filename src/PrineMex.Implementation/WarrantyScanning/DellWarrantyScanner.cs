/*
 * Fetches Dell warranty entitlements for a service tag. It gets an OAuth token from Dell's token
 * endpoint, caches it in the shared scan configuration for an hour, and sends it as a bearer token
 * to the asset-entitlements endpoint. GetWarrantyDell drives the flow: it calls GetNewAccessToken
 * only when the cached token is too old, then calls GetWarrantyInformation and turns each
 * entitlement in the JSON reply into a Warranty item. Both HTTP helpers build their proxy from the
 * client factory and wrap any exception in a ScrapingException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;

namespace PrineMex.WarrantyScanning
{
    using PrineMex = global::PrineMex;
    public class DellWarrantyScanner : global::PrineMex.Interfaces.IDellWarrantyScanner
    {
        private readonly PrineMex.Utilities.IDateTimeService _dateTimeService;

        private readonly PrineMex.Utilities.HttpClient.IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// Holds the cached token and the time it was fetched, so it is shared by every caller that
        /// uses this config.
        /// </summary>
        private readonly PrineMex.BL.IScanConfig _scanConfig;

        private readonly DellCountries _dellCountries = new DellCountries();

        public DellWarrantyScanner(PrineMex.Utilities.IDateTimeService dateTimeService, PrineMex.Utilities.HttpClient.IHttpClientFactory httpClientFactory, PrineMex.BL.IScanConfig scanConfig)
        {
            _dateTimeService = dateTimeService ?? throw new System.ArgumentNullException(nameof(dateTimeService));
            _httpClientFactory = httpClientFactory ?? throw new System.ArgumentNullException(nameof(httpClientFactory));
            _scanConfig = scanConfig ?? throw new System.ArgumentNullException(nameof(scanConfig));
        }
        
        /// <summary>
        /// Throws if no usable token is available. Returns an empty list when the entitlement call
        /// does not answer 200 OK.
        /// </summary>
        public System.Collections.Generic.List<global::PrineMex.WarrantyScanning.Helper.Warranty> GetWarrantyDell(string serial)
        {
            global::PrineMex.WarrantyScanning.Helper.Warranty item;

            var warrantyList = new System.Collections.Generic.List<global::PrineMex.WarrantyScanning.Helper.Warranty>();

            RestSharp.IRestResponse accessToken;
            // The cached token is reused until 60 minutes after it was stored. One stored at 10:00
            // is reused at 10:59 and replaced at 11:00.
            if (_scanConfig.WarrantyDellAccessToken.Key.AddMinutes(60) > _dateTimeService.GetServiceDateTime())
            {
                accessToken = _scanConfig.WarrantyDellAccessToken.Value;
            }
            else
            {
                accessToken = GetNewAccessToken();
                // Stores the new token with the current service time, which starts its 60-minute
                // lifetime.
                _scanConfig.WarrantyDellAccessToken = new System.Collections.Generic.KeyValuePair<System.DateTime, RestSharp.IRestResponse>(_dateTimeService.GetServiceDateTime(), accessToken);
            }

            // A null response or an empty body means no token can be extracted, so the scan stops
            // here.
            if (accessToken == null || string.IsNullOrEmpty(accessToken.Content))
            {
                throw new WarrantyScraper.ScrapingException("Connection error", new System.Exception("The Dell access token doesn't have any information." +
                                                   "\r\nIf you are using proxy settings, verify the settings are correct."), false, false);
            }

            // Passes only the 36 characters starting at index 21 of the token response body as the
            // bearer token.
            var resp = GetWarrantyInformation(serial, accessToken.Content.Substring(21, 36));
            if (resp.StatusCode.Equals(HttpStatusCode.OK))
            {
                // Drops the first and last character of the body before parsing the rest as a
                // single JSON object.
                dynamic respObj = Newtonsoft.Json.Linq.JObject.Parse(resp.Content.Substring(1, resp.Content.Length - 2));
                // The order country code and ship date are read once and applied to every
                // entitlement item.
                var purchCountryObj = respObj.orderBuid.Value;
                var shipDate = respObj.shipDate.Value;
                foreach (var warranty in respObj.entitlements)
                {
                    purchCountryObj = _dellCountries.LookupCountry(purchCountryObj.ToString());
                    // A country lookup that yields an empty string is stored as null. A missing
                    // description or date becomes null through the null-conditional access.
                    item = new Helper.Warranty
                    {
                        PurchaseCountry = purchCountryObj != string.Empty ? purchCountryObj : null,
                        ServiceType = (string)warranty.serviceLevelDescription?.Value,
                        ShipDate = (DateTime?)shipDate,
                        WarrantyEndDate = (DateTime?)warranty.endDate?.Value,
                        WarrantyStartDate = (DateTime?)warranty.startDate?.Value,
                        IsSilly = false
                    };

                    warrantyList.Add(item);
                }
            }

            return warrantyList;
        }

        private RestSharp.IRestResponse GetNewAccessToken()
        {
            // The proxy may be null, in which case RestSharp connects directly. It is also used to
            // decide whether the error message adds a proxy hint.
            System.Net.IWebProxy webProxy = this._httpClientFactory.CreateWebProxy(null, new PrineMex.Utilities.Logging.LogSection?(PrineMex.Utilities.Logging.LogSection.PassiveScanning));
            try
            {
                var restClient = new RestSharp.RestClient("https://apigtwb2c.us.dell.com/auth/oauth/v2/token")
                {
                    Proxy = webProxy
                };
                var request = new RestSharp.RestRequest(RestSharp.Method.POST);
                request.AddHeader("cache-control", "no-cache");
                request.AddHeader("content-type", "application/x-www-form-urlencoded");
                // Sends a client-credentials grant as a form-encoded request body.
                request.AddParameter("application/x-www-form-urlencoded", "grant_type=client_credentials&client_id=YOUR_CLIENT_ID" + "&client_secret=YOUR_CLIENT_SECRET", RestSharp.ParameterType.RequestBody);
                return restClient.Execute(request);
            }
            catch (Exception)
            {
                // Any failure while building or executing the request becomes a ScrapingException.
                // The time-out hint is added only when a proxy was configured.
                throw new WarrantyScraper.ScrapingException("Connection error", new Exception("Cannot retrieve Dell access token" +
                                                    (webProxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false, true);
            }
        }

        private RestSharp.IRestResponse GetWarrantyInformation(string serial, string accessToken)
        {
            System.Net.IWebProxy webProxy = this._httpClientFactory.CreateWebProxy(null, new PrineMex.Utilities.Logging.LogSection?(PrineMex.Utilities.Logging.LogSection.PassiveScanning));
            try
            {
                var client = new RestSharp.RestClient("https://apigtwb2c.us.dell.com/PROD/sbil/eapi/v5/asset-entitlements")
                {
                    Proxy = webProxy
                };
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                request.AddHeader("authorization", "Bearer " + accessToken);
                // For a GET request, RestSharp sends this parameter as the servicetags
                // query-string value.
                request.AddParameter("servicetags", serial);
                return client.Execute(request);
            }
            catch (Exception)
            {
                throw new WarrantyScraper.ScrapingException("Connection error", new Exception("Cannot retrieve Dell warranty data" +
                                                    (webProxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false, true);
            }
        }
    }
}
