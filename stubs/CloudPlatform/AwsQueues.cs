// Cloud platform stand-in: how the platform reaches its AWS queues (the SQS and Kinesis servers that
// queues.mjs starts), over their JSON protocols.
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace CloudPlatform
{
    /// <summary>
    /// Creates an installation's command queue and puts commands on it (SQS), and creates the stream the
    /// installations push their journal to (Kinesis).
    /// </summary>
    public class AwsQueues
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly string _sqsUrl;
        private readonly string _kinesisUrl;

        public AwsQueues(string sqsUrl, string kinesisUrl)
        {
            _sqsUrl = sqsUrl;
            _kinesisUrl = kinesisUrl;
        }

        public async Task<string> CreateQueueAsync(string queueName)
        {
            JsonNode answer = await CallAsync(_sqsUrl, "AmazonSQS.CreateQueue", "application/x-amz-json-1.0", "sqs", new JsonObject { ["QueueName"] = queueName });
            return (string)answer["QueueUrl"];
        }

        public async Task<string> SendMessageAsync(string queueUrl, string body)
        {
            JsonNode answer = await CallAsync(_sqsUrl, "AmazonSQS.SendMessage", "application/x-amz-json-1.0", "sqs", new JsonObject { ["QueueUrl"] = queueUrl, ["MessageBody"] = body });
            return (string)answer["MessageId"];
        }

        /// <summary>A stream that already exists is kept.</summary>
        public async Task CreateStreamAsync(string streamName)
        {
            try
            {
                await CallAsync(_kinesisUrl, "Kinesis_20131202.CreateStream", "application/x-amz-json-1.1", "kinesis", new JsonObject { ["StreamName"] = streamName, ["ShardCount"] = 1 });
            }
            catch (InvalidOperationException ex) when (ex.Message.Contains("ResourceInUseException"))
            {
            }
        }

        private static async Task<JsonNode> CallAsync(string url, string target, string contentType, string service, JsonObject body)
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Add("X-Amz-Target", target);
            request.Headers.Add("X-Amz-Date", DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'"));
            request.Headers.TryAddWithoutValidation("Authorization", $"AWS4-HMAC-SHA256 Credential=cloudplatform/{DateTime.UtcNow:yyyyMMdd}/us-east-1/{service}/aws4_request, SignedHeaders=host, Signature=0");
            request.Content = new StringContent(body.ToJsonString(), Encoding.UTF8);
            request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
            using HttpResponseMessage response = await Http.SendAsync(request);
            string text = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException($"{target} answered {(int)response.StatusCode}: {text}");
            }
            return string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text);
        }
    }
}
