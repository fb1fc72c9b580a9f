using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineMex.Status.Data;
using PrineMex.Status.Data.Database;
using PrineMex.Status.Data.Domain;
using Ralvorix.ServiceStatusAPI.GRPC;
using Xunit;
using static Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage.Types;
using static Ralvorix.ServiceStatusAPI.GRPC.ScanServerData.Types;

namespace PrineMex.Status.Tests
{
    public class StatusInfoRepositoryTests
    {
        // Answers the context's queries from memory; the clock offset is one hour.
        private class FakeContext : StatusDbContext
        {
            public override Task<JournalSizeRowCount> GetJournalSizeAndRowCountAsync() =>
                Task.FromResult(new JournalSizeRowCount { RowsCount = 5, TotalSize = 2.5m });
            public override Task<DatabaseInfo> GetDatabaseInfoAsync() => throw new InvalidOperationException("Full only");
            public override Task CacheCloudInfoAsync() => Task.CompletedTask;
            public override bool GetIsPrimaryScanningServer(string assetServerName) => assetServerName == "A";
            public override Task<IEnumerable<AssetServerDatabaseInfo>> GetAssetServerInfoAsync() =>
                Task.FromResult<IEnumerable<AssetServerDatabaseInfo>>(new[]
                {
                    new AssetServerDatabaseInfo { AssetServerName = "A", NewAssetsLast30Days = 1, TotalScannedAssets = 10 },
                    new AssetServerDatabaseInfo { AssetServerName = "B", NewAssetsLast30Days = 2, TotalScannedAssets = 20, Version = "2" }
                });
            public override Task<ScanServerStatus> GetStatusInfoAsync(string asServerName) => Task.FromResult(ScanServerStatus.ServerDown);
            public override Task<ScanningTargetInfo> GetLastMessageAsync(string asServerName) =>
                Task.FromResult(asServerName == "A" ? new ScanningTargetInfo { Name = "IP Range", LastScanned = new DateTime(2024, 1, 1, 10, 0, 0) } : null);
            public override Task<DateTime> DateTimeAsUtcAsync(DateTime dateTime) =>
                Task.FromResult(new DateTime(dateTime.AddHours(-1).Ticks, DateTimeKind.Utc));
        }

        private class FakeProvider : DatabaseContextProvider
        {
            public override StatusDbContext GetStatusDbContext() => new FakeContext();
        }

        [Fact]
        public async Task PartialStatusSkipsServersWithoutScansAndSumsTheRest()
        {
            var message = await new StatusInfoRepository(new FakeProvider()).GetStatusInfoAsync(InstallationMessageType.Partial);

            Assert.Equal(InstallationMessageType.Partial, message.IsFullInfo);
            Assert.Null(message.DatabaseInfo);
            Assert.Equal(5, message.AssetJournalSizeInRows);
            Assert.Equal(2.5, message.AssetJournalSizeInMb);
            var server = Assert.Single(message.ScanServersData);
            Assert.Equal("A", server.ScanServerName);
            Assert.Equal("", server.ScanServerVersion);
            Assert.Equal("Server down", server.ScanServerStatusDescription);
            Assert.Equal("IP Range", server.LastScannedMessage);
            Assert.Equal("2024-01-01T09:00:00.0000000Z", server.LastScannedAt);
            Assert.True(server.IsPrimary);
            Assert.Equal(10, message.TotalScannedAssets);
            Assert.Equal(1, message.NewAssetsLast30Days);
        }
    }
}
