/*
 * Wraps RSACryptoServiceProvider to create 2048-bit key pairs as XML strings and to encrypt a
 * short byte array with a key given in that XML form.
 */
using System.Security.Cryptography;

namespace Ralvorix.Remote.Core
{
    static class Encipher
    {
        internal static byte[] RSAEncryptBytes(byte[] salt, string communicationKey)
        {
            byte[] output;
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                // FromXmlString replaces the freshly generated key, so the ciphertext size follows
                // the modulus of communicationKey. Passing true selects OAEP padding.
                rsa.FromXmlString(communicationKey);
                output = rsa.Encrypt(salt, true);
            }
            return output;
        }

        internal static void GenerateRSAKeyPair(out string publicKey, out string privateKey)
        {
            var rsa = new RSACryptoServiceProvider(2048);

            publicKey = rsa.ToXmlString(false);
            privateKey = rsa.ToXmlString(true);
        }
    }
}
