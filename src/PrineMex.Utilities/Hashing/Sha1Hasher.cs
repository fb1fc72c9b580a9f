using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Utilities.Hashing
{
    /// <summary>
    /// Hashes the text that identifies a scanned item (service, share, fix...) into the key of its
    /// unique-table entry.
    /// </summary>
    public class Sha1Hasher
    {
        /// <summary>
        /// The SHA-1 of the text's UTF-8 bytes as 40 upper-case hex digits.
        /// </summary>
        public string GetSHA1(string text)
        {
            using (var sha1 = SHA1.Create())
            {
                var hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                var result = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    result.Append(b.ToString("X2"));
                }

                return result.ToString();
            }
        }
    }
}
