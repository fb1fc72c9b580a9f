using System.IO;
using PrineMex.Utilities.Encryption;

namespace PrineMex.Utilities.JSON
{
    /// <summary>
    /// JSON helpers of the service.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// The JSON text of a file written encrypted with the service's data encryption (Base64
        /// text, as the updater leaves its result).
        /// </summary>
        public static string ReadEncryptedJsonContentFromFile(string path)
        {
            using (var encryption = new DataEncryption())
            {
                return encryption.Decrypt(File.ReadAllText(path).Trim());
            }
        }

        /// <summary>
        /// The JSON text of the value the object holds under the key (compared without regard to case); null when it
        /// holds none.
        /// </summary>
        public static string GetJObjectByKey(Newtonsoft.Json.Linq.JObject jsonObject, string key)
        {
            var token = jsonObject?.GetValue(key, System.StringComparison.OrdinalIgnoreCase);
            return token == null ? null : token.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
