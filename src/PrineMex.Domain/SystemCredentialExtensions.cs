using PrineMex.Utilities.Credentials;

namespace PrineMex.Domain
{
    public static class SystemCredentialExtensions
    {
        /// <summary>
        /// The credential as the entity the scanning agents take.
        /// </summary>
        public static SystemCredential ToSystemCredential(this ICredential credential)
        {
            return new SystemCredential(credential);
        }
    }
}
