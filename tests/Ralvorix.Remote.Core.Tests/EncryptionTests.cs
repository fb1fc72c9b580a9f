using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Ralvorix.Remote.Core.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void Do_CanBeOpenedWithThePrivateKeyAndCompanyId()
        {
            string publicKey, privateKey;
            Encipher.GenerateRSAKeyPair(out publicKey, out privateKey);
            var companyId = Guid.NewGuid().ToString();

            var message = Encryption.Do(Encoding.UTF8.GetBytes("<RALVORIX/>"), companyId, publicKey);

            Assert.Equal("ECHO", Encoding.ASCII.GetString(message, 0, 4));
            var saltLength = BitConverter.ToInt32(message, 8);
            byte[] salt;
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(privateKey);
                salt = rsa.Decrypt(ScanningUtils.slice(message, 12, saltLength), true);
            }
            using (var aes = new AesCryptoServiceProvider())
            {
                var key = new Rfc2898DeriveBytes(companyId, salt, 100);
                aes.Key = key.GetBytes(16);
                aes.IV = key.GetBytes(16);
                var plain = aes.CreateDecryptor().TransformFinalBlock(message, 12 + saltLength, message.Length - 12 - saltLength);
                Assert.Equal("<RALVORIX/>", Encoding.UTF8.GetString(plain));
            }
        }

        [Fact]
        public void Do_GivesNullForAnInvalidKey()
        {
            Assert.Null(Encryption.Do(new byte[] { 1 }, Guid.NewGuid().ToString(), "not a key"));
        }
    }
}
