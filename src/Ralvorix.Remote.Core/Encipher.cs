using System.Security.Cryptography;

namespace Ralvorix.Remote.Core
{
    static class Encipher
    {
        internal static byte[] RSAEncryptBytes(byte[] salt, string communicationKey)
        {
            byte[] output;
            using (var sha256 = new RSACryptoServiceProvider(2048))
            {
                sha256.FromXmlString(communicationKey);
                output = sha256.Encrypt(salt, true);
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
