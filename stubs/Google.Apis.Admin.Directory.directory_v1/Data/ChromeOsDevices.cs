// Stands in for Google.Apis.Admin.Directory.directory_v1.Data.ChromeOsDevices of the generated Admin
// SDK Directory API client (not served): one page of the device list, as the API returns it.
using System.Collections.Generic;
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.Admin.Directory.directory_v1.Data
{
    public class ChromeOsDevices : IDirectResponseSchema
    {
        [JsonProperty("chromeosdevices")]
        public virtual IList<ChromeOsDevice> Chromeosdevices { get; set; }

        [JsonProperty("nextPageToken")]
        public virtual string NextPageToken { get; set; }

        [JsonProperty("etag")]
        public virtual string ETag { get; set; }
    }
}
