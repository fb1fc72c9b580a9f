/*
 * Builds the installation status message by reading the journal size, optional database details
 * and per-scan-server figures through one database context. GetStatusInfoAsync opens the context
 * and fills the journal fields. It asks GetDatabaseInfoAsync for database details only when a full
 * message is requested. It then appends the server entries from GetScanServerDataAsync and totals
 * their asset counts. Every query is awaited in turn on the shared context, so none run at the
 * same time, and all of them finish before the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf.Collections;
using PrineMex.Status.Data.Database;
using Ralvorix.ServiceStatusAPI.GRPC;
using static Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage.Types;

namespace PrineMex.Status.Data
{
    public class StatusInfoRepository
    {
        private readonly DatabaseContextProvider _provider;

        public StatusInfoRepository(DatabaseContextProvider provider)
        {
            _provider = provider;
        }

        public virtual async Task<InstallationDataMessage> GetStatusInfoAsync(InstallationMessageType messageType)
        {
            // One context serves every query for this message and is disposed on return, or when
            // any query throws.
            using (var context = _provider.GetStatusDbContext())
            {
                var row = await context.GetJournalSizeAndRowCountAsync();
                var data = new InstallationDataMessage
                {
                    AssetJournalSizeInRows = row.RowsCount,
                    AssetJournalSizeInMb = Convert.ToDouble(row.TotalSize),
                    IsFullInfo = messageType,
                    DatabaseInfo = await GetDatabaseInfoAsync(messageType, context)
                };

                data.ScanServersData.AddRange(await GetScanServerDataAsync(context));
                // The totals are summed only over entries that were actually added, so servers
                // skipped for lack of a last message don't count. With no entries, both totals are
                // 0.
                data.TotalScannedAssets = data.ScanServersData.Sum(x => x.TotalScannedAssets);
                data.NewAssetsLast30Days = data.ScanServersData.Sum(x => x.NewAssetsLast30Days);
                return data;
            }
        }

        private static Task<DatabaseInfo> GetDatabaseInfoAsync(InstallationMessageType messageType, Database.StatusDbContext context)
        {
            // A partial message skips the database-info query and gets a completed task that holds
            // null, which is then assigned to DatabaseInfo.
            return messageType == InstallationMessageType.Full ? context.GetDatabaseInfoAsync() : Task.FromResult((DatabaseInfo)null);
        }

        private static async Task<IEnumerable<ScanServerData>> GetScanServerDataAsync(Database.StatusDbContext context)
        {
            // CacheCloudInfoAsync runs before any per-server query and before any
            // GetIsPrimaryScanningServer check.
            await context.CacheCloudInfoAsync();
            var serverInfo = await context.GetAssetServerInfoAsync();
            var returnSet = new List<ScanServerData>();
            foreach (var dbInfo in serverInfo)
            {
                var status = await context.GetStatusInfoAsync(dbInfo.AssetServerName);
                var lastMessage = await context.GetLastMessageAsync(dbInfo.AssetServerName);
                // A server with no last message is left out entirely, even though its status has
                // already been read.
                if (lastMessage != null)
                {
                    returnSet.Add(new ScanServerData()
                    {
                        LastScannedAt = lastMessage.LastScanned.HasValue ? (await context.DateTimeAsUtcAsync(lastMessage.LastScanned.Value)).ToString("o") : string.Empty,
                        NewAssetsLast30Days = dbInfo.NewAssetsLast30Days,
                        ScanServerName = dbInfo.AssetServerName,
                        TotalScannedAssets = dbInfo.TotalScannedAssets,
                        LastScannedMessage = lastMessage.Name ?? string.Empty,
                        ScanServerStatus = status,
                        ScanServerStatusDescription = GetStatusDescription(status),
                        ScanServerVersion = dbInfo.Version ?? string.Empty,
                        IsPrimary = context.GetIsPrimaryScanningServer(dbInfo.AssetServerName)
                    });
                }
            }

            return returnSet;
        }

        /// <summary>
        /// Maps a scan server status to the text sent with it. Any other value, including values
        /// that have no name, gives an empty string.
        /// </summary>
        private static string GetStatusDescription(ScanServerData.Types.ScanServerStatus status)
        {
            switch (status)
            {
                case ScanServerData.Types.ScanServerStatus.Errors:
                    return "Errors";
                case ScanServerData.Types.ScanServerStatus.Scanning:
                    return "Scanning";
                case ScanServerData.Types.ScanServerStatus.ServerDown:
                    return "Server down";
                case ScanServerData.Types.ScanServerStatus.Success:
                    return "Successful scan";
                default:
                    return string.Empty;
            }
        }
    }
}
