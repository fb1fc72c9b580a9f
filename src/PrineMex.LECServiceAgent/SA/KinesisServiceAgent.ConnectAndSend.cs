using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using Amazon;
using Amazon.Kinesis;
using Amazon.Kinesis.Model;
using Amazon.Runtime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineMex.Domain.Api.Lec;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.LECServiceAgent.SA
{
    public partial class KinesisServiceAgent
    {
        private const string CompanyName = "Ralvorix";

        private AmazonKinesisClient _client;

        public string KinesisStreamName { get; private set; }

        /// <summary>
        /// Builds the Kinesis client from the (temporary) keys; with a role ARN the keys are used
        /// to assume that role. A service URL in the config wins over the region.
        /// </summary>
        public void Connect(string streamName, string region, SecureString stsKey, SecureString stsSecret,
            string testRoleArn, string roleSessionName, AmazonKinesisConfig kinesisConfig)
        {
            var config = kinesisConfig ?? new AmazonKinesisConfig();
            if (string.IsNullOrWhiteSpace(config.ServiceURL) && !string.IsNullOrWhiteSpace(region))
            {
                config.RegionEndpoint = RegionEndpoint.GetBySystemName(region);
            }

            AWSCredentials credentials = new BasicAWSCredentials(stsKey.SecureStringToString(), stsSecret.SecureStringToString());
            if (!string.IsNullOrWhiteSpace(testRoleArn))
            {
                credentials = new AssumeRoleAWSCredentials(credentials, testRoleArn, roleSessionName);
            }

            _client?.Dispose();
            _client = new AmazonKinesisClient(credentials, config);
            KinesisStreamName = streamName;
        }

        public async Task<List<string>> GetStreamsAsync()
        {
            ListStreamsResponse response = await Client.ListStreamsAsync(new ListStreamsRequest()).ConfigureAwait(false);
            return response.StreamNames ?? new List<string>();
        }

        /// <summary>
        /// Sends the records in packets of at most maxBytes, one Kinesis record per packet, and
        /// flags the records of each packet that went through without failure.
        /// </summary>
        public async Task<List<PutRecordsResponse>> SendAssetJournalBatchToAwsRequestAsync(Guid? clientKey, Guid? installKey,
            IList<LecObject> records, int maxBytes, string lsServiceVersion, string lsSchemaVersion, string logPath = "")
        {
            var responses = new List<PutRecordsResponse>();
            var batch = new AwsPacket();
            batch.Records.AddRange(records);

            foreach (AwsPacket packet in GetKinesisPackets(batch, maxBytes))
            {
                string json = LsStandardKeys.RecordsPrefix
                              + string.Join(",", packet.Records.Select(r => JsonConvert.SerializeObject(r, Formatting.None, SerializerSettings.Aws)))
                              + "]}";

                if (Logging.ShouldBeLogged(LogSection.KinesisServiceAgent, LogLevel.Debug))
                {
                    Log(LogSection.KinesisServiceAgent, null, $"{packet.PacketType} packet sent by KinesisServiceAgent", clientKey, installKey, json);
                }

                WritePacketFile(logPath, json);

                var request = new PutRecordsRequest
                {
                    StreamName = KinesisStreamName,
                    Records = new List<PutRecordsRequestEntry>
                    {
                        new PutRecordsRequestEntry
                        {
                            Data = new MemoryStream(Encoding.UTF8.GetBytes(json)),
                            PartitionKey = string.Format(Constants.RecordsPartitionKeyFormat, Constants.RecordsPartitionKey, clientKey, installKey)
                        }
                    }
                };

                PutRecordsResponse response = await Client.PutRecordsAsync(request).ConfigureAwait(false);
                if (response != null)
                {
                    if (!(response.FailedRecordCount > 0))
                    {
                        packet.MarkRecordsAsSent();
                    }

                    responses.Add(response);
                }
            }

            return responses;
        }

        public IEnumerable<PutRecordsResponse> SendToAwsRequestAsSizedList(CloudConfiguration cloudConfig,
            IEnumerable<List<RowData>> sizedLists, long totalRowCount, long sendRowCount,
            string lsServiceVersion, string lsSchemaVersion, Guid pushIdentifier, Action<short, long, bool> logProgress,
            int kinesisChunks, bool isFirstPacket, string logPath = "", Guid? resyncTrackId = null, bool isLastPacket = false)
        {
            var installation = new LecInstallation { ClientKey = cloudConfig.ClientKey, InstallKey = cloudConfig.InstallKey };
            return GetKinesisSentResults(isFirstPacket, sizedLists, sendRowCount, totalRowCount, pushIdentifier.ToString(),
                lsServiceVersion, lsSchemaVersion, isLastPacket, kinesisChunks, resyncTrackId?.ToString(), null, installation, logProgress);
        }

        public void Dispose()
        {
            _client?.Dispose();
            _client = null;
        }

        private AmazonKinesisClient Client => _client ?? throw new InvalidOperationException("The Kinesis service agent is not connected.");

        private PutRecordsResponse SendKinesis(PutRecordsRequest request)
        {
            return Client.PutRecords(request);
        }

        /// <summary>
        /// A journal payload that is a JSON array is sent as compact JSON; one that does not parse
        /// is sent trimmed, as it is.
        /// </summary>
        private string ConvertToAccelerateEndpointUrl(string recordObject, string entityTable)
        {
            try
            {
                return JToken.Parse(recordObject).ToString(Formatting.None);
            }
            catch (JsonReaderException ex)
            {
                Log($"{entityTable}: the journal payload is not valid JSON and is sent as it is.", ex, LogLevel.Warning);
                return ConvertToStringAndTrimObject(recordObject, entityTable);
            }
        }

        private static string ConvertToStringAndTrimObject(string recordObject, string entityTable)
        {
            return recordObject?.Trim();
        }

        private void Log(LogSection section, string credentialsIdentifier, string message, Guid? clientKey, Guid? installKey, string json)
        {
            string identifier = string.IsNullOrWhiteSpace(credentialsIdentifier) ? string.Empty : $" [{credentialsIdentifier}]";
            Logging.LogSection(section, LogLevel.Debug, $"{message}{identifier} (client {clientKey}, installation {installKey}): {json}");
        }

        /// <summary>
        /// Logs how many rows of each table go out under the installation's partition key.
        /// </summary>
        private void Log(Guid? installKey, List<RowData> rows)
        {
            string counts = string.Join(", ", rows.GroupBy(r => r.TableName).Select(g => $"{g.Key}: {g.Count()}"));
            Logging.LogSection(LogSection.KinesisServiceAgent, LogLevel.Info, $"Partition of installation {installKey}: {counts}");
        }

        private void Log(string message, Exception exception, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.KinesisServiceAgent, logLevel, exception, message);
        }

        private void WritePacketFile(string logPath, string json)
        {
            if (string.IsNullOrWhiteSpace(logPath))
            {
                return;
            }

            try
            {
                Directory.CreateDirectory(logPath);
                File.WriteAllText(Path.Combine(logPath, Guid.NewGuid() + ".json"), json);
            }
            catch (Exception ex)
            {
                Log(CompanyName + Constants.CloudAbbreviation + "KinesisServiceAgent: the packet could not be written to " + logPath, ex, LogLevel.Warning);
            }
        }
    }
}
