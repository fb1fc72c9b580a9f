/*
 * Encrypts a byte array into one self-describing message. A random salt derives an AES-128 key and
 * IV from companyId, and the salt itself is RSA-encrypted with communicationKey, so a receiver
 * with the matching private key and companyId can derive the same key. The output is an 8-byte
 * header, a 4-byte length, the RSA block and the AES ciphertext. Any exception is logged and
 * yields null.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Ralvorix.Remote.Core
{
    class Encryption
    {
        internal static Byte[] Do(Byte[] rawPlaintext, String companyId, String communicationKey )
        {
            Byte[] output = null;

            try
            {
                // Creates 16 random salt bytes (128 bits), fresh on every call, so identical
                // plaintext encrypts differently each time.
                Byte[] salt = new byte[128 / 8];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(salt);
                }

                int iterations = 100;
                //AES-128
                int keySizeBits = 128;

                string pwd = companyId;

                var encProtocol = new Byte[]{
                        69, 67, 72, 79,  //ECHO in ASCII
                        0, 0, 0, 0
                    };

                using (Aes aesAlg = new AesCryptoServiceProvider())
                {
                    aesAlg.Padding = PaddingMode.PKCS7;
                    aesAlg.KeySize = keySizeBits;

                    // The key and IV come from one PBKDF2 stream: KeySize 128 / 8 = 16, so the
                    // first 16 bytes become the key and the next 16 the IV.
                    int keyAndIvBytes = aesAlg.KeySize / 8;
                    Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(pwd.ToString(), salt, iterations);
                    aesAlg.Key = key.GetBytes(keyAndIvBytes);
                    aesAlg.IV = key.GetBytes(keyAndIvBytes);

                    using (MemoryStream msEncrypt = new MemoryStream())
                    {
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, aesAlg.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            // Disposing the CryptoStream flushes the final padded block, which is
                            // why ToArray is read only after this using block ends.
                            csEncrypt.Write(rawPlaintext, 0, rawPlaintext.Length);
                        }
                        // RSA encrypts the salt, not the message.
                        var encipheredData = Encipher.RSAEncryptBytes(salt, communicationKey);
                        var encipheredMessage = msEncrypt.ToArray();

                        //result is: protocol + length of enciphered Data (4 bytes) + enciphered Data + encipheredMessage
                        byte[] result = new byte[encipheredData.Length + encipheredMessage.Length + 8 + 4];
                        // Worked size: a 2048-bit key gives a 256-byte RSA block, and 20 plaintext
                        // bytes pad to 32 under PKCS7. The result is then 8 + 4 + 256 + 32 = 300
                        // bytes, with the ciphertext starting at offset 268.
                        Buffer.BlockCopy(encProtocol, 0, result, 0, 8);

                        //toegevoegd bytes, om lengte van encipheredData te bepalen
                        Buffer.BlockCopy(BitConverter.GetBytes(encipheredData.Length), 0, result, 8, 4);

                        // The RSA block starts at offset 12, right after the length that
                        // BitConverter wrote in the machine's byte order.
                        Buffer.BlockCopy(encipheredData, 0, result, 12, encipheredData.Length);
                        Buffer.BlockCopy(encipheredMessage, 0, result, encipheredData.Length + 8 + 4, encipheredMessage.Length);
                        output = result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Null plaintext, malformed key XML or an RSA failure all end here with a null
                // return.
                Logging.Log(ex.ToString());
                return null;
            }

            return output;
        }
    }
}
