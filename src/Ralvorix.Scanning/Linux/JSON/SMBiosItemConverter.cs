using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralvorix.Scanning.Linux.Model;

namespace Ralvorix.Scanning.Linux.JSON
{
    /// <summary>
    /// Reads an SMBIOS item whose fields are objects ({"Value": ..., "MaxLength": ...}) or, as
    /// agents of other versions send them, plain values.
    /// </summary>
    public class SMBiosItemConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(SMBiosItem);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Read(JToken.Load(reader));
        }

        internal static SMBiosItem Read(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }

            var item = new SMBiosItem();
            foreach (var property in ((JObject)token).Properties())
            {
                if (property.Value is JObject field)
                {
                    item[property.Name] = new SMBiosField
                    {
                        Value = field.GetValue("Value", StringComparison.OrdinalIgnoreCase)?.ToString(),
                        MaxLength = field.GetValue("MaxLength", StringComparison.OrdinalIgnoreCase)?.Value<int?>() ?? 0
                    };
                }
                else
                {
                    // A plain value names no length: it is kept whole.
                    string value = property.Value.Type == JTokenType.Null ? null : property.Value.ToString();
                    item[property.Name] = new SMBiosField { Value = value, MaxLength = value?.Length ?? 0 };
                }
            }

            return item;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var item = (SMBiosItem)value;
            writer.WriteStartObject();
            foreach (var field in item)
            {
                writer.WritePropertyName(field.Key);
                serializer.Serialize(writer, field.Value);
            }

            writer.WriteEndObject();
        }
    }
}
