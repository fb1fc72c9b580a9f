using Newtonsoft.Json;

namespace PrineMex.Utilities.JSON
{
    /// <summary>
    /// Shared JSON serializer settings.
    /// </summary>
    public static class SerializerSettings
    {
        /// <summary>
        /// For records sent to AWS: nulls are left out and dates are written as UTC ISO 8601.
        /// </summary>
        public static readonly JsonSerializerSettings Aws = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };
    }
}
