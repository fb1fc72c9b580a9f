/*
 * Turns batches of data rows into JSON records for an Amazon Kinesis stream and sends them in
 * PutRecords requests. GetKinesisSentResults pulls entries lazily from GetKinesisRecords, which
 * wraps each row batch with push metadata and reports progress. It then groups the entries into
 * requests of batchSize and yields each non-null response. GetKinesisPackets separately splits an
 * AwsPacket into packets whose JSON envelope stays under a byte limit. Every method is an
 * iterator, so nothing is built, logged or sent until the caller enumerates the result.
 */
using Amazon.Kinesis.Model;
using PrineMex.Domain.Api.Lec;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Kinesis service agent.
    /// </summary>
    /// <seealso cref="IKinesisServiceAgent" />
    public partial class KinesisServiceAgent : IKinesisServiceAgent, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Gets the kinesis sent results.
        /// </summary>
        /// <param name="isFirstPacket">Whether the first packet is the first initial push packet.</param>
        /// <param name="rowPackets">The row packets.</param>
        /// <param name="processedRecords">The number of records already processed.</param>
        /// <param name="totalRecords">The total number of records.</param>
        /// <param name="pushIdentifier">The push identifier.</param>
        /// <param name="lsVersion">The version.</param>
        /// <param name="lsSchemaVersion">The schema version.</param>
        /// <param name="isLastPacket">Whether the packets are the last initial push packets.</param>
        /// <param name="batchSize">The number of records per request.</param>
        /// <param name="resyncTrackId">The resync track identifier.</param>
        /// <param name="credentialsIdentifier">The credentials identifier.</param>
        /// <param name="installation">The installation holding the client and install keys.</param>
        /// <param name="progressUpdate">The progress update.</param>
        /// <returns>The kinesis results.</returns>
        public IEnumerable<PutRecordsResponse> GetKinesisSentResults(
            bool isFirstPacket,
            IEnumerable<List<RowData>> rowPackets,
            long processedRecords,
            long totalRecords,
            string pushIdentifier,
            string lsVersion,
            string lsSchemaVersion,
            bool isLastPacket,
            int batchSize,
            string resyncTrackId,
            string credentialsIdentifier,
            LecInstallation installation,
            Action<short, long, bool> progressUpdate)
        {
            // Nothing runs yet: entries, progress callbacks and logs are produced one by one as
            // the loop below asks for them.
            var recordsAllTypes = GetKinesisRecords(
                isFirstPacket,
                rowPackets,
                processedRecords,
                totalRecords,
                pushIdentifier,
                lsVersion,
                lsSchemaVersion,
                isLastPacket,
                resyncTrackId,
                credentialsIdentifier,
                installation,
                progressUpdate);

            // Each slice becomes one request, so a request is sent only when the caller asks for
            // the next response.
            foreach (var partialList in recordsAllTypes.Slice(batchSize))
            {
                PutRecordsRequest requestRecords = new PutRecordsRequest
                {
                    StreamName = KinesisStreamName,
                    Records = partialList.ToList()
                };

                // send records
                PutRecordsResponse result = SendKinesis(requestRecords);
                // A null response from SendKinesis yields nothing, so the caller can get fewer
                // responses than batches.
                if (result != null)
                {
                    yield return result;
                }

                requestRecords.Records.ForEach(r => r.Data.Flush());
                requestRecords = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Packs the records into packets whose serialized form {"records":[r1,r2,...]} stays under
        /// maxPacketSizeInBytes. Example with a limit of 100: counter starts at 12; an 80-byte
        /// record passes (12+1+80+2=95) and counter becomes 92. A following 10-byte record fails
        /// (92+1+10+2=105), so the packet is yielded and a new one starts with counter 12+10=22.
        /// </summary>
        private IEnumerable<AwsPacket> GetKinesisPackets(AwsPacket packet, int maxPacketSizeInBytes)
        {
            int separatorBytes = Encoding.UTF8.GetBytes(",").Length;
            int startBytes = Encoding.UTF8.GetBytes("{\"records\":[").Length;
            int endBytes = Encoding.UTF8.GetBytes("]}").Length;
            int counter = 0;
            AwsPacket currentPacket = new AwsPacket();
            int cnt = packet.Records.Count;
            counter += startBytes;
            for (int i = 0; i < cnt; i++)
            {  
                LecObject currentRecord = packet.Records[i];
                // Kept so that if this record does not fit, the yielded packet keeps the type it
                // had before this record changed it.
                var packetTypeBefore = currentPacket.PacketType;
               
                if (currentRecord.GetType() == typeof(AssetJournalRecord))
                {
                    var assetJournalRecord = (AssetJournalRecord)currentRecord;
                    // Object text that starts with '[' goes through the endpoint conversion; any
                    // other value, including null, is converted and trimmed instead.
                    if (assetJournalRecord.Object != null && (assetJournalRecord.Object.StartsWith("[", StringComparison.InvariantCultureIgnoreCase) || assetJournalRecord.Object.StartsWith("[{", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        assetJournalRecord.Object = ConvertToAccelerateEndpointUrl(assetJournalRecord.Object, assetJournalRecord.EntityTable);
                    }
                    else 
                    {                    
                        assetJournalRecord.Object = ConvertToStringAndTrimObject(assetJournalRecord.Object, assetJournalRecord.EntityTable);
                    }

                    // Records left empty by the conversion are dropped. When the dropped record is
                    // the last one, the pending packet is flushed here, because the normal flush
                    // below is never reached.
                    if (string.IsNullOrEmpty(assetJournalRecord.Object))
                    {
                        if (i == cnt - 1 && currentPacket.Records.Any())
                        {
                            yield return currentPacket;
                        }
                        continue;
                    }
                    currentRecord = assetJournalRecord;
                }
                else if (currentRecord.GetType() == typeof(ScanningQueueMessage))
                {
                    // The type is set before the size check, and the overflow branch moves it to
                    // the new packet. A packet whose records mix types takes the type of the last
                    // typed record added.
                    currentPacket.PacketType = AwsPacketType.ScanningQueueStatus;
                }
                else if (currentRecord.GetType() == typeof(InstallationDataMessage))
                {
                    currentPacket.PacketType = AwsPacketType.InstallationData;
                }
                else if (currentRecord.GetType() == typeof(UserDefinedReportMessage))
                {
                    currentPacket.PacketType = AwsPacketType.UserDefinedReportData;
                }

                string serializedData = JsonConvert.SerializeObject(currentRecord, Formatting.None, SerializerSettings.Aws);
                
                var recordInBytes = Encoding.UTF8.GetBytes(serializedData);

                // The separator is counted even for a packet's first record, so the check is one
                // byte stricter than needed. Adding the closing bytes reserves room to finish the
                // envelope.
                if (counter + separatorBytes + recordInBytes.Length + endBytes < maxPacketSizeInBytes)
                {
                    bool index = currentPacket.Records.Any<LecObject>();                 
                  	
                    // The first record in a packet adds no comma, matching the JSON array layout.
                    counter += recordInBytes.Length + (index ? separatorBytes : 0);
                    currentPacket.Records.Add(currentRecord);
                    // The last input record flushes the packet, since no later record will
                    // overflow it.
                    if (i == cnt - 1)
                    {
                        counter += endBytes;
                        yield return currentPacket;
                    }
                }
                else
                {                    
                    var recordPacketType = currentPacket.PacketType;
                    currentPacket.PacketType = packetTypeBefore;
                    yield return currentPacket;
                    currentPacket = new AwsPacket();                   
                    // Only the three message types carry their type into the new packet; any other
                    // record starts a packet with the default type.
                    if (currentRecord.GetType() == typeof(ScanningQueueMessage) || currentRecord.GetType() == typeof(InstallationDataMessage) || currentRecord.GetType() == typeof(UserDefinedReportMessage))
                    {
                        currentPacket.PacketType = recordPacketType;
                    }
                    // The record opens the new packet without a size check, so a record larger
                    // than the limit still gets a packet of its own.
                    currentPacket.Records.Add(currentRecord);
                    counter = startBytes + recordInBytes.Length;
                    if (i == cnt - 1)
                    {
                        counter += endBytes;
                        yield return currentPacket;
                    }
                }
            }            
        }

        /// <summary>
        /// Each row batch becomes one Kinesis entry: the rows serialized as a JSON array, joined
        /// after a metadata object carrying push identity, versions and progress.
        /// </summary>
        private IEnumerable<PutRecordsRequestEntry> GetKinesisRecords(
            bool isFirstPacket,
            IEnumerable<List<RowData>> rowPackets,
            long processedRecords,
            long totalRecords,
            string pushIdentifier,
            string lsVersion,
            string lsSchemaVersion,
            bool isLastPacket,
            string resyncTrackId,
            string credentialsIdentifier,
            LecInstallation installation,
            Action<short, long, bool> progressUpdate)
        {
            long allRecordsProcessed = 0;

            bool firstPacket = isFirstPacket;
            
            foreach (var rows in rowPackets)
            {
                var groupData = JsonConvert.SerializeObject(rows.Select(x => x.ToDictionary()).ToArray(), Formatting.None, SerializerSettings.Aws);

                long currentPacketSize = rows.LongCount();
                // Running count across the batches of this call; added to processedRecords it
                // gives progress over the whole push.
                allRecordsProcessed += currentPacketSize;

                long allRecordsProgress = processedRecords + allRecordsProcessed;

                double temp;
                if (totalRecords == 0)
                {
                    temp = 0;
                }
                else
                {
                    // Example: processedRecords 200, 50 rows so far, totalRecords 1000 gives
                    // 250/1000*100 = 25. Convert.ToInt16 rounds halves to even, so 12.5 becomes
                    // 12.
                    temp = (double)allRecordsProgress / totalRecords * 100;
                }

                short allRecordsRoundedPercentageProgress = Convert.ToInt16(temp);

                var kinesisMetaData = new KinesisMetaData
                {
                    PushIdentifier = pushIdentifier,
                    Size = currentPacketSize,
                    Progress = allRecordsRoundedPercentageProgress,
                    Total = 100,
                    LsVersion = lsVersion,
                    LsSchemaVersion = lsSchemaVersion,
                    IsFirstInitialPushPacket = firstPacket,
                    IsLastInitialPushPacket = isLastPacket,
                    ResyncTrackId = resyncTrackId
                };
                // Only the first entry of this call can be flagged as the first initial-push
                // packet, while isLastPacket is copied onto every entry.
                firstPacket = false;

                //Create and manipulate Metadata
                var metaData = new Dictionary<string, KinesisMetaData> { { LsStandardKeys.Root, kinesisMetaData } };
                var serializedMetaData = JsonConvert.SerializeObject(metaData, Formatting.None, SerializerSettings.Aws);

                // The row array loses its opening '[' so the rows follow the metadata as further
                // comma-separated elements. TrimEnd(']') changes the metadata text only if it ends
                // in ']'.
                var requestJsonValue = LsStandardKeys.RecordsPrefix + serializedMetaData.Trim().TrimEnd(']') + ','
                    + groupData.Trim().TrimStart('[');

                // A non-blank credentials identifier forces the full payload to be logged even
                // when debug logging is off.
                if (Logging.ShouldBeLogged(LogSection.KinesisServiceAgent, LogLevel.Debug) || !string.IsNullOrWhiteSpace(credentialsIdentifier))
                {
                    this.Log(LogSection.KinesisServiceAgent, credentialsIdentifier, "Record sent by KinesisServiceAgent", installation.ClientKey, installation.InstallKey, requestJsonValue);
                }

                if (AppSettingsManager.GetCSDSDataStoreKinesisPartitionKeySettings() == AppSettingsManager.CSDSDataStoreKinesisPartitionKeySettingsEnabled)
                {
                    try
                    {
                        // Failures in this row logging are caught and logged, so they never stop
                        // the entry from being produced.
                        this.Log(installation.InstallKey, rows);
                    }
                    catch (Exception ex)
                    {
                        Log(CompanyName + Constants.CloudAbbreviation + "KinesisServiceAgent",
                        ex, LogLevel.Error);
                    }
                }
                
                // Progress is reported before the entry is yielded, so it runs ahead of the actual
                // send, and its last argument is always false here.
                progressUpdate(allRecordsRoundedPercentageProgress, allRecordsProgress, false);                                             

                // The partition key is built only from the client and install keys, so every entry
                // of one installation shares a key and lands on the same Kinesis shard.
                var kinesisData = new PutRecordsRequestEntry
                {
                    Data = new MemoryStream(Encoding.UTF8.GetBytes(requestJsonValue)),
                    PartitionKey = string.Format(Constants.RecordsPartitionKeyFormat, Constants.RecordsPartitionKey, installation.ClientKey, installation.InstallKey),
                };

                yield return kinesisData;
            }
        }

    #endregion
    }
}
