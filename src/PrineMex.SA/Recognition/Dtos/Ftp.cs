/*
 * Carries an FTP server banner, serialized under the JSON key "banner".
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Ftp
    {
        [JsonProperty("banner")]
        public string Banner { get; set; }
    }
}
