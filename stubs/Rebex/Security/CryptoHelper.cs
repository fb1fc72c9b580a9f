// Stands in for Rebex.Security.Cryptography.CryptoHelper (Rebex components, paid): global crypto switches.
namespace Rebex.Security.Cryptography
{
    public static class CryptoHelper
    {
        /// <summary>Whether only FIPS-approved algorithms may be used. SSH.NET and MailKit take their algorithms from
        /// the platform, so this is kept for the callers only.</summary>
        public static bool UseFipsAlgorithmsOnly { get; set; }
    }
}
