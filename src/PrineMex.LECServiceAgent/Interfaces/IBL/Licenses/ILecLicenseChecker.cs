using Amazon.SecretsManager.Model;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.Licenses
{
    /// <summary>
    /// Checks licence tokens against the public key kept in the secret store.
    /// </summary>
    public interface ILecLicenseChecker
    {
        bool IsLicenseTokenValid(string token, string secret);

        GetSecretValueResponse GetSecretValue();
    }
}
