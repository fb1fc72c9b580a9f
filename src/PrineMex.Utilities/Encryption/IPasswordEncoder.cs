namespace PrineMex.Utilities.Encryption
{
    /// <summary>
    /// Encrypts and decrypts stored passwords with one key.
    /// </summary>
    public interface IPasswordEncoder
    {
        string EncodePassword(string password);

        /// <summary>
        /// keyHash identifies the key the value was encrypted with, where the row stores it.
        /// </summary>
        string DecodePassword(string encodedPassword, int? keyHash = null);
    }
}
