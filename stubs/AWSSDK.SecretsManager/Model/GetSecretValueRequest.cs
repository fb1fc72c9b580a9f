// Stands in for Amazon.SecretsManager.Model.GetSecretValueRequest of AWSSDK.SecretsManager.
namespace Amazon.SecretsManager.Model
{
    /// <summary>
    /// Names the secret and the version stage to read.
    /// </summary>
    public class GetSecretValueRequest
    {
        public string SecretId { get; set; }

        public string VersionStage { get; set; }
    }
}
