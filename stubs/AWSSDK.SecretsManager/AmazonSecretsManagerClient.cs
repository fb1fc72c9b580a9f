// Stands in for Amazon.SecretsManager.AmazonSecretsManagerClient of AWSSDK.SecretsManager.
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.SecretsManager.Model;

namespace Amazon.SecretsManager
{
    /// <summary>
    /// The secret store cannot be reached from here: every request fails with the error the SDK
    /// gives for an endpoint that does not answer (an AmazonServiceException around a
    /// WebException), and no secret value is ever returned.
    /// </summary>
    public class AmazonSecretsManagerClient : IDisposable
    {
        private readonly AmazonSecretsManagerConfig _config;

        public AmazonSecretsManagerClient(string awsAccessKeyId, string awsSecretAccessKey, AmazonSecretsManagerConfig config)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public Task<GetSecretValueResponse> GetSecretValueAsync(GetSecretValueRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            string endpoint = "secretsmanager." + (_config.RegionEndpoint?.SystemName ?? "(no region)");
            var unreachable = new WebException("The remote name could not be resolved: '" + endpoint + "'", WebExceptionStatus.NameResolutionFailure);
            var failure = new AmazonServiceException("A WebException with status NameResolutionFailure was thrown.", unreachable);

            var result = new TaskCompletionSource<GetSecretValueResponse>();
            result.SetException(failure);
            return result.Task;
        }

        public void Dispose()
        {
        }
    }
}
