namespace PrineMex.Utilities.Encryption
{
    /// <summary>
    /// Encrypts data the service stores or sends (update packages, remote configuration values, metrics).
    /// </summary>
    public interface IDataEncryption
    {
        byte[] Encrypt(byte[] data);

        byte[] Decrypt(byte[] data);

        string Encrypt(string text);

        string Decrypt(string text);
    }
}
