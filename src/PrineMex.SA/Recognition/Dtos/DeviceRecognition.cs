using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    /// <summary>
    /// Data object for one recognition result for a device. ToString returns Type, which can be
    /// null.
    /// </summary>
    public class DeviceRecognition
    {
        /// <summary>
        /// Gets or sets the device type group name (eg. Mobile, Mobile Cell Phone, ..)
        /// </summary>
        [JsonProperty("type-group-name")]
        public string TypeGroupName { get; set; }

        /// <summary>
        /// Gets or sets the recognized mac vendor
        /// </summary>
        [JsonProperty("mac-vendor")]
        public string MacVendor { get; set; }

        /// <summary>
        /// Gets or sets a rank that recognition uses to make the decision on recognized asset data:
        /// 0 - no device data found
        /// 1 - device data found only on MAC vendor
        /// 100 - device data found by using OID sysObjectID or Model Name comparison
        /// 128 - device data found using a deep-read SNMP scan
        /// default - (256) device data found on the device overview page
        /// </summary>
        [JsonProperty("rank")]
        public int Rank { get; set; }

        /// <summary>
        /// Gets or sets the recognition type value (eg. SNMP, Active, Overview, ...)
        /// </summary>
        [JsonProperty("recogtype")]
        public string RecogType { get; set; }

        /// <summary>
        /// Gets or sets the recognition model result (eg. HP831WV, Acer ICONIA, ..)
        /// </summary>
        [JsonProperty("model")]
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the recognized OS name (eg. Windows, Android, ..)
        /// </summary>
        [JsonProperty("os-name")]
        public string OsName { get; set; }

        /// <summary>
        /// Gets or sets the recognized OS build (8.1, KitKat, ..)
        /// </summary>
        [JsonProperty("os-build")]
        public string OsBuild { get; set; }

        /// <summary>
        /// Gets or sets the Type (eg. Computer, Printer, ..)
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the brand matched by recognition (eg. iPhone, HP DesignJet, ..)
        /// </summary>
        [JsonProperty("brand")]
        public string Brand { get; set; }

        /// <summary>
        /// Gets or sets the recognized OS version
        /// </summary>
        [JsonProperty("os-ver")]
        public string OsVer { get; set; }

        /// <summary>
        /// Gets or sets the type name (on the device editor will appear as the name of the device type - eg. NotebookOnly)
        /// </summary>
        [JsonProperty("type-name")]
        public string TypeName { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating if this result is rated recognizable
        /// </summary>
        [JsonProperty("is-family")]
        public bool IsFamily { get; set; }

        /// <summary>
        /// Converts this object to its string representation
        /// </summary>
        /// <returns>The object type as string</returns>
        public override string ToString() => this.Type;
    }
}
