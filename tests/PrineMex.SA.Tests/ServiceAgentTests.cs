using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.WindowsCluster;
using PrineMex.SA.AirWatch;
using PrineMex.SA.ChromeOs;
using PrineMex.SA.Recognition;
using PrineMex.SA.WindowsCluster;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.DataSource;
using PrineMex.Utilities.HttpClient;
using Ralvorix.Scanning.PowerShell;
using Xunit;

namespace PrineMex.SA.Tests
{
    public class ServiceAgentTests
    {
        [Fact]
        public async Task RecognitionSendsTheFingerPrintsAndMapsTheAnswer()
        {
            var http = new FakeHttp(_ => @"{""devices"":[{""mac"":""00:11:22:33:44:55"",""recognition"":{""type"":""printer"",""brand"":""Acme"",""model"":""P1"",""rank"":90,""os-ver"":""2.1""}}]}");
            var communicator = new RecognitionApiCommunicator(new AssetTypeMapper(), http, new RecognitionApiCommunicatorOptions());
            var queue = new Dictionary<string, RecognitionInfo>
            {
                ["00:11:22:33:44:55"] = new RecognitionInfo
                {
                    State = "online",
                    DeviceFingerPrints = new List<DeviceFingerPrint> { new DeviceFingerPrint { Protocol = 128, Data = @"{""Domain"":""CORP"",""HostName"":""pc-01"",""NameInDomain"":""PC-01""}" } }
                }
            };

            var result = (await communicator.GetRecognitionResultsFromQuery(queue, new RecognitionConfiguration())).Single();

            Assert.Contains(@"""netbios"":{""domain"":""CORP"",""name"":""PC-01""}", http.Posted.Single());
            Assert.Contains(@"""hostname"":""pc-01""", http.Posted.Single());
            Assert.Equal(AssetTypes.Printer, result.Type);
            Assert.Equal("Acme", result.Brand);
            Assert.Equal("2.1", result.OsVersion);
            Assert.Equal(90, result.Rank);
        }

        [Fact]
        public void SshPerformanceCountersAreReadFromTheScriptOutput()
        {
            var scan = new PerformanceCountersAgent().Scan(new ScriptOutput("37,4294967296,12884901888,15,5,10,3000,1000,2000,53687091200,75\n"));

            float Value(PerformanceMetrics metric) => scan.Metrics.Single(m => m.Metric == metric).Value;
            Assert.Equal(37, Value(PerformanceMetrics.CpuUsage));
            Assert.Equal(10, Value(PerformanceMetrics.DiskReads));
            Assert.Equal(16384, Value(PerformanceMetrics.TotalSize));
            Assert.Equal(25, Value(PerformanceMetrics.Utilisation));
            Assert.Equal(204800, Value(PerformanceMetrics.DiskTotalSize));
            Assert.Equal(25, Value(PerformanceMetrics.DiskUtilisation));
            Assert.Equal(2000, Value(PerformanceMetrics.NetworkRxPerSec));
        }

        [Fact]
        public void AirWatchDevicesUsersAndGroupsAreJoined()
        {
            var answers = new Dictionary<string, string>
            {
                [""] = "AirWatch Advanced WSDL Service",
                ["mdm/devices?page=0&pagesize=1"] = @"{""Devices"":[{""Id"":{""Value"":11},""MacAddress"":""AABBCCDDEEFF"",""Platform"":""Android"",""PlatformId"":{""Id"":{""Value"":5}},""LocationGroupId"":{""Id"":{""Value"":570}},""UserId"":{""Id"":{""Value"":7}}},{""Id"":{""Value"":12},""PlatformId"":{""Id"":{""Value"":3}}}],""Page"":0,""PageSize"":500,""Total"":2}",
                ["mdm/devices/11?searchBy=deviceid"] = @"{""DeviceApps"":[{""ApplicationName"":""Mail"",""Version"":""1.0""}],""Page"":0,""PageSize"":500,""Total"":1}",
                ["system/users/7"] = @"{""Id"":{""Value"":7},""UserName"":""jdoe"",""LocationGroupId"":""570""}",
                ["system/groups/570"] = @"{""Id"":{""Value"":570},""Name"":""Sales"",""Devices"":""1""}"
            };
            var http = new FakeHttp(uri => answers.TryGetValue(uri, out var body) ? body : null);

            var group = new AirWatchServiceAgent(http).Scan("key", "https://airwatch.invalid/api/", "tenant", client: http).Single();

            var device = group.AirWatchDevices.Single();
            Assert.Equal("Sales", group.Name);
            Assert.Equal(11, device.DeviceId);
            Assert.Equal("AABBCCDDEEFF", device.MacAddress);
            Assert.Equal("Mail", device.AirWatchApplications.Single().Name);
            Assert.Equal("jdoe", group.AirWatchUsers.Single().UserName);
        }

        [Fact]
        public void ChromeOsKeyThatIsNoJsonIsAWrongCredentialFormat()
        {
            var http = new FakeHttp(_ => null);
            var agent = new ChromeOsServiceAgent(http, new NoProxy());

            var result = agent.IsValidCredential(new SystemCredential { Username = "admin@example.com", JsonKey = "not a key file" });

            Assert.Equal(CredentialCheckResult.WrongCredentialFormat, result);
        }

        private sealed class ScriptOutput : DataSource
        {
            private readonly string output;

            public ScriptOutput(string output)
            {
                this.output = output;
                ServerName = "linux-01";
            }

            public override string RunCommand(string command, bool useSudo) => output;
        }

        private sealed class NoProxy : IClientProxySettingsProvider
        {
            public ClientProxySettings GetClientProxySettings() => null;
        }

        [Fact]
        public void WindowsClusterLogsAreReadWithTheNextCredentialWhenTheFirstIsRejected()
        {
            var client = new WindowsClusterLogClient(new HostAcceptingOnly("good"));
            var credentials = new List<SystemCredential>
            {
                new SystemCredential { Name = "first", Username = "bad", Password = "x" },
                new SystemCredential { Name = "second", Username = "good", Password = "y" }
            };

            var result = client.ScanWindowsClusterHyperVLogs("node-01", credentials, new WindowsClusterNode(), null, DateTime.Now);

            Assert.Equal(1605, result.Logs.Single().EventId);
            Assert.Empty(result.ScanningTargetErrors);
        }

        private sealed class HostAcceptingOnly : IPowerShellManager
        {
            private readonly string username;

            public HostAcceptingOnly(string username) => this.username = username;

            public IEnumerable<HyperVLog> ScanHyperVLogs(string target, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogsScan, SystemCredential credential, List<string> errors) => throw new NotSupportedException();

            public IEnumerable<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogsScan, SystemCredential credential, List<string> errors)
            {
                if (credential.Username != username)
                {
                    errors.Add(target + ": Access is denied.");
                    return new List<WindowsClusterLog>();
                }

                return new List<WindowsClusterLog> { new WindowsClusterLog { EventId = 1605 } };
            }
        }
    }
}
