/*
 * Holds the native OS string a device reports over SMB.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Smb
    {
        [JsonProperty("nativeOS")]
        public string NativeOS { get; set; }
    }
}
