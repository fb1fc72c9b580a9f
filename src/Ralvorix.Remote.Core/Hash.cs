using System;
using System.Text;
using System.Security.Cryptography;

namespace Ralvorix.Remote.Core
{
    /// <summary>Functions to Calculate the hashvalue with SHA1</summary>
    public static class Hash
    {
        /// <summary>
        /// Gets the sha1.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>System.String.</returns>
        // ReSharper disable once InconsistentNaming
        public static string GetSHA1(string text)
        {
            var value = "";
            using (var cryptoProvider = new SHA1CryptoServiceProvider())
            {
                try
                {
                    // ASCII encoding turns each non-ASCII character into "?", so texts that differ
                    // only there give the same hash.
                    var asc = Encoding.ASCII.GetBytes(text);

                    var hash = cryptoProvider.ComputeHash(asc);

                    // ReSharper disable once LoopCanBeConvertedToQuery
                    foreach (var b in hash)
                    {
                        // Two uppercase hex digits per byte give a 40-character result. If hashing
                        // throws, the empty string is returned.
                        value += b.ToString("X2");
                    }
                }
                catch
                {
                }
            }
            return value;
        }
    }
}
