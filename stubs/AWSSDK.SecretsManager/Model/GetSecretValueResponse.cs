// Stands in for Amazon.SecretsManager.Model.GetSecretValueResponse of AWSSDK.SecretsManager.
namespace Amazon.SecretsManager.Model
{
    /// <summary>
    /// The text of a secret; null for a secret that holds only binary data.
    /// </summary>
    public class GetSecretValueResponse
    {
        public string SecretString { get; set; }
    }
}
