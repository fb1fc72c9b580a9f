// Stands in for Rebex.Net.SshPrivateKey (Rebex components, paid): a private key for SSH login, read by SSH.NET.
using System;
using System.IO;
using Renci.SshNet;

namespace Rebex.Net
{
    public class SshPrivateKey
    {
        /// <summary>Reads a PEM/OpenSSH/PuTTY key; a wrong password or an unreadable key fails here.</summary>
        public SshPrivateKey(byte[] data, string password)
        {
            try
            {
                KeyFile = new PrivateKeyFile(new MemoryStream(data ?? new byte[0], false), string.IsNullOrEmpty(password) ? null : password);
            }
            catch (Exception ex)
            {
                throw new SshException("Cannot read the private key: " + ex.Message, ex);
            }
        }

        internal PrivateKeyFile KeyFile { get; }
    }
}
