/*
 * Contracts for a disposable Amazon Kinesis agent and its factory. Connect takes the stream name,
 * the region, a key and secret held as SecureString, a role, a session name and the client
 * configuration. The agent can then list streams, send asset journal batches limited by maxBytes,
 * or send row lists that are already sized.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;
using Amazon.Kinesis;
using Amazon.Kinesis.Model;
using PrineMex.Domain.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.LECServiceAgent.Interfaces.ISA
{
	public interface IKinesisServiceAgent : IDisposable
	{
		string KinesisStreamName { get; }

		void Connect(string streamName, string region, SecureString stsKey, SecureString stsSecret,
								string testRoleArn, string roleSessionName, AmazonKinesisConfig kinesisConfig);

		Task<List<string>> GetStreamsAsync();


		Task<List<PutRecordsResponse>> SendAssetJournalBatchToAwsRequestAsync(Guid? clientKey, Guid? installKey,
																IList<LecObject> records, int maxBytes, string lsServiceVersion,
																string lsSchemaVersion, string logPath = "");

		/// <summary>
		/// The sized lists have the same shape as the output of TableSchemesAsRowDataList. Row
		/// counts, the first-packet and last-packet flags and an optional resync id travel with
		/// each call, and progress is reported through the logProgress callback.
		/// </summary>
		IEnumerable<PutRecordsResponse> SendToAwsRequestAsSizedList(CloudConfiguration cloudConfig,
															IEnumerable<List<RowData>> sizedLists, long totalRowCount, long sendRowCount,
															string lsServiceVersion, string lsSchemaVersion,
															Guid pushIdentifier,
															Action<short, long, bool> logProgress,
															int kinesisChunks,
															bool isFirstPacket, string logPath = "", Guid? resyncTrackId = null,
															bool isLastPacket = false);
	}

	public interface IKinesisServiceAgentFactory
	{
		IKinesisServiceAgent Create();
	}
}
