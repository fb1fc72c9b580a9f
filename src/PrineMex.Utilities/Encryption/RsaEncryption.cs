using System;
using System.Security.Cryptography;

namespace PrineMex.Utilities.Encryption
{
    /// <summary>
    /// Encrypts with an RSA public key given as XML (RSAKeyValue), PKCS#1 v1.5 padding.
    /// </summary>
    public class RsaEncryption : IDisposable
    {
        private readonly RSACryptoServiceProvider _rsa = new RSACryptoServiceProvider();

        public RsaEncryption(string publicKeyXml)
        {
            _rsa.FromXmlString(publicKeyXml);
        }

        public byte[] Encrypt(byte[] data)
        {
            return _rsa.Encrypt(data, false);
        }

        public void Dispose()
        {
            _rsa.Dispose();
        }
    }
}
