// Stands in for Amazon.SecretsManager.AmazonSecretsManagerConfig of AWSSDK.SecretsManager.
using Amazon;

namespace Amazon.SecretsManager
{
    /// <summary>
    /// Client settings: the region the secret store is asked in.
    /// </summary>
    public class AmazonSecretsManagerConfig
    {
        public RegionEndpoint RegionEndpoint { get; set; }
    }
}
