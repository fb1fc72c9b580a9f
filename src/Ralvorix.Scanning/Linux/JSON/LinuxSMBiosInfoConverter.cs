using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralvorix.Scanning.Linux.Model;

namespace Ralvorix.Scanning.Linux.JSON
{
    /// <summary>
    /// Reads the SMBIOS part of a Linux scan whose list sections (memory, processors) may come as
    /// one item instead of a list, as agents of other versions send them; sections the service
    /// does not know are ignored.
    /// </summary>
    public class LinuxSMBiosInfoConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(LinuxSMBiosInfo);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            if (token.Type != JTokenType.Object)
            {
                return null;
            }

            var json = (JObject)token;
            return new LinuxSMBiosInfo
            {
                SystemInfo = SMBiosItemConverter.Read(Get(json, nameof(LinuxSMBiosInfo.SystemInfo))),
                BootStatus = SMBiosItemConverter.Read(Get(json, nameof(LinuxSMBiosInfo.BootStatus))),
                BaseBoardInfo = SMBiosItemConverter.Read(Get(json, nameof(LinuxSMBiosInfo.BaseBoardInfo))),
                BiosBiosInfo = SMBiosItemConverter.Read(Get(json, nameof(LinuxSMBiosInfo.BiosBiosInfo))),
                MemoryControllerInfo = SMBiosItemConverter.Read(Get(json, nameof(LinuxSMBiosInfo.MemoryControllerInfo))),
                Enclosure = SMBiosItemConverter.Read(Get(json, nameof(LinuxSMBiosInfo.Enclosure))),
                MemoryModuleInfo = List(Get(json, nameof(LinuxSMBiosInfo.MemoryModuleInfo))),
                MemoryDeviceInfo = List(Get(json, nameof(LinuxSMBiosInfo.MemoryDeviceInfo))),
                ProcessorInfo = List(Get(json, nameof(LinuxSMBiosInfo.ProcessorInfo)))
            };
        }

        private static JToken Get(JObject json, string name)
        {
            return json.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        private static List<SMBiosItem> List(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }

            return token.Type == JTokenType.Array
                ? token.Children().Select(SMBiosItemConverter.Read).Where(i => i != null).ToList()
                : new List<SMBiosItem> { SMBiosItemConverter.Read(token) };
        }

        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
