using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using PrineMex.Config;
using Newtonsoft.Json;
using PrineMex.BaseClasses;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Lec;
using PrineMex.Echo;
using PrineMex.Interfaces;
using PrineMex.Linux;
using PrineMex.Utilities.Collections.Chains;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.MacAddresses;
using PrineMex.UpgradeActions;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using Ralvorix.Scanning.Linux;
using Xunit;

// The tests point the static DB.Instance at their own database stand-in, so they must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrineMex.Implementation.Tests
{
    /// <summary>
    /// The schema set-up of an empty database, the stored queries the pages run and the way scan sections store their rows,
    /// on the SQL Server stand-in.
    /// </summary>
    public sealed class DatabaseTests : IDisposable
    {
        private readonly SqlServerStandIn _sql = new SqlServerStandIn();

        public DatabaseTests()
        {
            // The scan configuration the service builds at start; these paths read only whether the database is SQL Server.
            ServiceStarter.ScanConfig = (ScanConfiguration)FormatterServices.GetUninitializedObject(typeof(ScanConfiguration));
            ServiceStarter.ScanConfig.IsSqlServer = true;
        }

        public void Dispose() => _sql.Dispose();

        [Fact]
        public void AnEmptyDatabaseGetsTheWholeSchemaAndItsDataBatchByBatch()
        {
            SchemaUpgrader.RunUpgrade(_sql.Connection);

            Assert.Equal(295, Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT Schemaversion FROM TsysConfig")));
            Assert.True(Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT COUNT(*) FROM tsysAssetTypes")) > 10);
        }

        [Fact]
        public void ASectionKeepsTheRowsScannedAgainDropsThoseGoneAndAddsTheNewOnes()
        {
            var tables = File.ReadAllText(Path.Combine(SqlServerStandIn.Root, "src/PrineMex.Implementation/Resources/tables.sql"));
            DB.Instance.ExecuteNonQuery(_sql.Connection, Regex.Match(tables, @"CREATE TABLE \[dbo\]\.\[tblProcesses\].*?\n\)", RegexOptions.Singleline).Value);

            ScanSectionWriter.Write(DB.Instance, "PROCESS", "tblProcesses", 7, null, new[] { Process("a.exe", "3"), Process("b.exe", "5") }, _sql.Connection);
            var keptId = DB.Instance.ExecuteScalar(_sql.Connection, "SELECT ProcessesID FROM tblProcesses WHERE Caption = 'a.exe'");
            ScanSectionWriter.Write(DB.Instance, "PROCESS", "tblProcesses", 7, null, new[] { Process("a.exe", "3"), Process("c.exe", "1") }, _sql.Connection);

            var rows = DB.Instance.ExecuteDataset(_sql.Connection, "SELECT ProcessesID, AssetID, Caption FROM tblProcesses ORDER BY Caption").Rows.Cast<System.Data.DataRow>().ToList();
            Assert.Equal(new[] { "a.exe", "c.exe" }, rows.Select(r => (string)r["Caption"]));
            Assert.All(rows, r => Assert.Equal(7, Convert.ToInt32(r["AssetID"])));
            Assert.Equal(Convert.ToInt32(keptId), Convert.ToInt32(rows[0]["ProcessesID"]));
        }

        [Fact]
        public void EveryStoredQueryThePagesRunByNameIsThereAndRunsOnTheNewSchema()
        {
            SchemaUpgrader.RunUpgrade(_sql.Connection);
            var queries = DB.Instance.ExecuteDataset(_sql.Connection, "SELECT DBobjName, Query FROM tsysDBobjects").Rows.Cast<System.Data.DataRow>()
                .ToDictionary(r => (string)r["DBobjName"], r => (string)r["Query"], StringComparer.OrdinalIgnoreCase);

            // The names the pages' code and links use; a name that only starts stored names is completed at run time (subdet).
            var used = new[] { Path.Combine(SqlServerStandIn.Root, "site"), Path.Combine(SqlServerStandIn.Root, "src", "Web") }
                .SelectMany(d => Directory.EnumerateFiles(d, "*.*", SearchOption.AllDirectories)).Where(f => !f.Contains("/bin/") && (f.EndsWith(".cs") || f.EndsWith(".aspx")))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"(?:ExecuteObject\(\s*""|det=)([Ww]eb50\w+)").Cast<Match>().Select(m => m.Groups[1].Value))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            Assert.Empty(used.Where(n => !queries.ContainsKey(n) && !queries.Keys.Any(k => k.StartsWith(n, StringComparison.OrdinalIgnoreCase))));

            var failed = new List<string>();
            foreach (var query in queries)
            {
                var command = _sql.Connection.CreateCommand();
                command.CommandText = query.Value;
                foreach (var name in Regex.Matches(query.Value, @"@\w+").Cast<Match>().Select(m => m.Value).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = name;
                    parameter.Value = "0";
                    command.Parameters.Add(parameter);
                }
                try
                {
                    command.ExecuteReader().Dispose();
                }
                catch (Exception ex)
                {
                    failed.Add(query.Key + ": " + ex.Message);
                }
            }
            Assert.Empty(failed);
        }

        [Fact]
        public void ALinuxAgentsScanIsSavedWithItsSystemRowAndTheAssetsMemory()
        {
            _sql.LoadSchema();
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO tblAssets (AssetName, Assettype) VALUES ('lin1', 103)");
            const string scan = @"{""ScanResultType"": 1, ""MacAddresses"": [], ""SystemInfo"": {""NetworkNodeHostname"": ""lin1"", ""KernelName"": ""Linux"", ""TotalMemory"": ""8 GB"", ""CpuCount"": 2},
                ""SmBiosInfo"": {""SystemInfo"": {""Manufacturer"": {""Value"": ""QEMU"", ""MaxLength"": 150}, ""Product Name"": {""Value"": ""Standard PC"", ""MaxLength"": 150}, ""UUID"": ""4c4c-1"", ""Wake-up Type"": ""Power Switch""},
                ""BootStatus"": {""Status"": ""No errors detected""}}}";
            var asset = new Asset { AssetID = "1", LinuxScanResult = JsonConvert.DeserializeObject<LinuxScanResult>(scan, EchoManager.JsonDeserializationSettings) };

            new LinuxScanningRepository().SaveLinuxInfo(asset, _sql.Connection);

            var system = DB.Instance.ExecuteDataset(_sql.Connection, "SELECT * FROM tblLinuxSystem WHERE AssetID = 1").Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(new object[] { "lin1", "Standard PC", "4c4c-1", "Power Switch", "No errors detected" }, new[] { "NetworkNodeHostname", "Product Name", "UUID", "Wake-up Type", "Status" }.Select(c => system[c]));
            Assert.Equal(8192.0, Convert.ToDouble(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT memory FROM tblAssets WHERE AssetID = 1")));
        }

        [Fact]
        public void ALinuxAgentsTotalMemoryWithoutAUnitIsReadAsKilobytes()
        {
            _sql.LoadSchema();
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO tblAssets (AssetName, Assettype) VALUES ('lin1', 103)");
            const string scan = @"{""ScanResultType"": 1, ""MacAddresses"": [], ""SystemInfo"": {""NetworkNodeHostname"": ""lin1"", ""KernelName"": ""Linux"", ""TotalMemory"": ""16384000"", ""CpuCount"": 2}}";
            var asset = new Asset { AssetID = "1", LinuxScanResult = JsonConvert.DeserializeObject<LinuxScanResult>(scan, EchoManager.JsonDeserializationSettings) };

            new LinuxScanningRepository().SaveLinuxInfo(asset, _sql.Connection);

            Assert.Equal(16000.0, Convert.ToDouble(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT memory FROM tblAssets WHERE AssetID = 1")));
        }

        [Fact]
        public void AReportsStoredQueryIsWhatTheMailerAndTheDeploymentsRun()
        {
            var tables = File.ReadAllText(Path.Combine(SqlServerStandIn.Root, "src/PrineMex.Implementation/Resources/tables.sql"));
            DB.Instance.ExecuteNonQuery(_sql.Connection, Regex.Match(tables, @"CREATE TABLE \[dbo\]\.\[ARReportQuery\].*?\n\)", RegexOptions.Singleline).Value);
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO ARReportQuery (QueryName, QueryAssembledSQL) VALUES ('web50repwindows', 'SELECT 1 AS AssetID')");

            Assert.Equal("SELECT 1 AS AssetID", DB.Instance.GetReportSQL("web50repwindows"));
        }

        [Fact]
        public void ATablesRowCountCountsEachRowOnceWhateverItsIndexes()
        {
            DB.Instance.ExecuteNonQuery(_sql.Connection, "CREATE TABLE Asset_Journal (Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, TableName nvarchar(100) NULL)");
            DB.Instance.ExecuteNonQuery(_sql.Connection, "CREATE INDEX IX_Asset_Journal_TableName ON Asset_Journal (TableName)");
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO Asset_Journal (TableName) VALUES ('tblAssets'), ('tblSoftware'), ('tblAssets')");

            var size = new DatabaseSqlRepository(DB.Instance, new TableInfoReader(DB.Instance)).GetTableSizeInMbAndRowCount("Asset_Journal");

            Assert.Equal(3, size.RowCount);
        }

        [Fact]
        public void AScanServersLastScanIsTheLatestScanKindThatRanNotOneThatNeverRan()
        {
            _sql.LoadSchema();
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO tblAssets (AssetName, Assettype, Scanserver, LastActiveScan, LastIPScan) VALUES ('pc1', -1, 'S1', '2024-05-01', '2024-05-03')");

            var data = new global::PrineMex.DL.Repositories.AsServerRepository(new global::PrineMex.DL.Toolkit.DbContextFactory())
                .GetScanServerLastScannedDateAndType(new global::PrineMex.Domain.Lec.ScanServerData { ScanServerName = "S1" }, DB.Instance, null);

            // No performance scan ran, so its kind has no date and is not the last one.
            Assert.Equal(new DateTime(2024, 5, 3), data.LastScannedAt);
            Assert.Equal("IP scan", data.LastScannedMessage);
        }

        [Fact]
        public void DeletingAnAssetKeepsTheAirWatchGroupsThatOnlyAUserOrOnlyADeviceStillBelongsTo()
        {
            _sql.LoadSchema();
            // Group 1 holds only a user, group 2 only that user's device; asset 1 is deleted.
            DB.Instance.ExecuteNonQuery(_sql.Connection, @"INSERT INTO tblAssets (AssetName, Assettype) VALUES ('pc1', -1), ('phone1', 6);
INSERT INTO tblAirWatchOrganizationGroup DEFAULT VALUES; INSERT INTO tblAirWatchOrganizationGroup DEFAULT VALUES;
INSERT INTO tblAirWatchUser (AirWatchOrganizationGroupId) VALUES (1);
INSERT INTO tblAirWatchDevice (AssetID, AirWatchUserId, AirWatchOrganizationGroupId) VALUES (2, 1, 2)");
            var constructor = typeof(CleanupService).GetConstructors().Single();
            var cleanup = (CleanupService)constructor.Invoke(constructor.GetParameters().Select(p => p.ParameterType == typeof(IDB) ? DB.Instance
                : DeploymentJobTests.Stub(p.ParameterType, p.ParameterType.GetMethods().Where(m => m.ReturnType.IsGenericType && m.ReturnType.GetGenericTypeDefinition() == typeof(List<>))
                    .GroupBy(m => m.Name).ToDictionary(g => g.Key, g => Activator.CreateInstance(g.First().ReturnType)))).ToArray());

            cleanup.DeleteAssetList(_sql.Connection, DeploymentJobTests.Stub<EntityFramework.Toolkit.IDbContext>(new Dictionary<string, object>()), new List<int> { 1 });

            Assert.Equal(new[] { 2 }, DB.Instance.ExecuteDataset(_sql.Connection, "SELECT AssetID FROM tblAssets").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])));
            Assert.Equal(2, Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT COUNT(*) FROM tblAirWatchOrganizationGroup")));
        }

        [Fact]
        public void TheCleanupsAndSccmsAssetStateLandsOnTheCustomRowOfThatAssetNotOnTheRowWithThatId()
        {
            _sql.LoadSchema();
            // The custom rows' own ids 1, 2, 3 belong to the assets 7, 1 and 2.
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO tAssetCustom (AssetID, State, DmidecodeError) VALUES (7, 1, 0), (1, 1, 0), (2, 1, 0)");
            var repository = new global::PrineMex.DL.Repositories.AssetCustomRepository(new global::PrineMex.DL.Toolkit.DbContextFactory());

            using (var context = new global::PrineMex.DL.Toolkit.DbContextFactory().Create())
            {
                repository.SetAssetCustomState(new List<int> { 1 }, global::PrineMex.Domain.Enums.AssetCustomStateEnum.NonActive, context);
                repository.SetAssetCustomState(2, global::PrineMex.Domain.Enums.AssetCustomStateEnum.ChangeToWindows, context);
            }

            Assert.Equal(new[] { "1:2", "2:3", "7:1" }, DB.Instance.ExecuteDataset(_sql.Connection, "SELECT AssetID, State FROM tAssetCustom ORDER BY AssetID").Rows
                .Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1]));
        }

        [Fact]
        public void AScannedMachineSharingItsMacWithAnAwsAssetTakesOverItsInstanceAndStays()
        {
            _sql.LoadSchema();
            // The scanned machine's own MAC row comes first; the other machine-type asset owns the AWS instance.
            DB.Instance.ExecuteNonQuery(_sql.Connection, @"INSERT INTO tblAssets (AssetName, AssetUnique, Assettype) VALUES ('pc1', 'pc1', -1), ('i-1', 'i-1', 159);
INSERT INTO tblAssetMacAddress (Mac, AssetID) VALUES ('00:11:22:33:44:55', 1), ('00:11:22:33:44:55', 2);
INSERT INTO tblAWSInstance (AssetID, instanceId) VALUES (2, 'i-1')");
            var container = new SimpleInjector.Container();
            container.ResolveUnregisteredType += (sender, e) => e.Register(() => DeploymentJobTests.Stub(e.UnregisteredServiceType, new Dictionary<string, object>()));
            typeof(DiContainer).GetField("_container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, container);
            var constructor = typeof(ComputerScanner).GetConstructors().Single();
            var scanner = (ComputerScanner)constructor.Invoke(constructor.GetParameters()
                .Select(p => p.ParameterType == typeof(IDB) ? DB.Instance : DeploymentJobTests.Stub(p.ParameterType, new Dictionary<string, object>())).ToArray());
            var asset = new Asset { AssetID = "1", AssetUnique = "pc1", MacAddresses = new MacAddressCollection(new OrderedSetChain<string>()) };
            asset.MacAddresses.AddFirst("00:11:22:33:44:55");

            scanner.AwsAssetCheckAndMerge(asset, _sql.Connection);

            Assert.Equal(new[] { 1 }, DB.Instance.ExecuteDataset(_sql.Connection, "SELECT AssetID FROM tblAssets").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])));
            Assert.Equal(1, Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT AssetID FROM tblAWSInstance")));
        }

        private static IDictionary<string, object> Process(string caption, string threads)
        {
            return new Dictionary<string, object> { { "Caption", caption }, { "Threadcount", threads }, { "Unknown", "x" } };
        }

        [Fact]
        public void WhenTheCredentialKeyIsFirstSetAMailAccountsIncomingPasswordIsReEncryptedWithItsOutgoingOne()
        {
            _sql.LoadSchema();
            var staticKey = new global::PrineMex.Utilities.Encryption.XTeaEncryption(true);
            DB.Instance.ExecuteNonQuery(_sql.Connection, "UPDATE tsysconfig SET UseFileEncryption = 1");
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO htblemailaccounts (address, passwordincoming, passwordoutgoing) VALUES ('helpdesk@example.com', @incoming, @outgoing)",
                DB.Instance.NewDBParameter("@incoming", staticKey.EncodePassword("imap")), DB.Instance.NewDBParameter("@outgoing", staticKey.EncodePassword("smtp")));
            typeof(ScanConfiguration).GetField("thisServerLock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ServiceStarter.ScanConfig, new object());

            ServiceStarter.ScanConfig.InitCredentialEncryption(_sql.Connection, DB.Instance);

            // The mail receiver decodes the incoming password with the credential key under the account's one key hash.
            var account = DB.Instance.ExecuteDataset(_sql.Connection, "SELECT passwordincoming, PasswordKeyHash FROM htblemailaccounts").Rows[0];
            Assert.Equal(ServiceStarter.ScanConfig.CredentialEncryptionHash, Convert.ToInt32(account["PasswordKeyHash"]));
            Assert.Equal("imap", ServiceStarter.ScanConfig.CredentialEncryption.DecodePassword((string)account["passwordincoming"], Convert.ToInt32(account["PasswordKeyHash"])));
        }

        [Fact]
        public void WakeOnLanSendsTheMagicPacketToTheSubnetBroadcastOfTheAssetsAddress()
        {
            _sql.LoadSchema();
            int port = SqlServerStandIn.FreePort();
            DB.Instance.ExecuteNonQuery(_sql.Connection, "UPDATE tsysConfig SET wolport = @port", DB.Instance.NewDBParameter("@port", port));
            DB.Instance.ExecuteNonQuery(_sql.Connection, @"INSERT INTO tblAssets (AssetName, Assettype) VALUES ('pc1', -1);
INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (1, '00:1A:2B:3C:4D:5E');
INSERT INTO tblNetwork (AssetID, IPAddress, IPSubnet, MACaddress) VALUES (1, '127.0.0.1', '255.0.0.0', '00:1A:2B:3C:4D:5E')");
            var tsysConfig = new global::PrineMex.BL.DatabaseCache.TsysConfigCache();
            tsysConfig.Update(_sql.Connection);
            typeof(ScanConfiguration).GetField("tsysConfig", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ServiceStarter.ScanConfig, tsysConfig);
            // The service's container, for the rescanner that loads the asset; the services it takes from it stay unused.
            var container = new SimpleInjector.Container();
            container.ResolveUnregisteredType += (sender, e) => e.Register(() => DeploymentJobTests.Stub(e.UnregisteredServiceType, new Dictionary<string, object>()));
            typeof(DiContainer).GetField("_container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, container);

            using (var machine = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Any, port)))
            {
                machine.Client.ReceiveTimeout = 5000;
                global::PrineMex.Helper.WOL.WakeOnLan(1, _sql.Connection);

                // The asset's own address is a loopback one, so only a broadcast reaches this port.
                var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                byte[] packet = machine.Receive(ref from);
                Assert.Equal(102, packet.Length);
                Assert.Equal(new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }, packet.Skip(96));
            }
        }

        [Fact]
        public void AnUpgradeActionThatFailsKeepsItsLinesForTheNextStartWhileTheOneAfterItThatRanLosesItsOwn()
        {
            // The upgrade file beside the service's assembly, read at each start: a failing action first, then one that runs.
            var file = Path.Combine(Path.GetDirectoryName(typeof(UpgradeActionManager).Assembly.Location), "PrineMex.UpgradeActions.txt");
            File.WriteAllLines(file, new[] { "Version=5.3", "Action=CheckNegotiatedTerms", "Version=5.3", "Action=PrefillRecognition" });
            try
            {
                new UpgradeActionManager(DeploymentJobTests.Stub<IPerformUnlinkCloudInstallationWithoutDataDeletion>(new Dictionary<string, object>()),
                    DeploymentJobTests.Stub<IPrefillRecognition>(new Dictionary<string, object>()), new FailingTermsCheck()).HandleUpgrade();

                Assert.Equal(new[] { "Version=5.3", "Action=CheckNegotiatedTerms" }, File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        private sealed class FailingTermsCheck : ICheckNegotiatedTerms
        {
            public void Execute(string version) => throw new InvalidOperationException("The terms service did not answer.");
        }

        [Fact]
        public void AWarrantyLookupThatFailedAfterAnEarlierSuccessIsRetriedOnceItsRetryWaitHasPassed()
        {
            _sql.LoadSchema();
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO tblAssets (AssetName, Assettype) VALUES ('pc1', -1)");
            // Found 60 days ago, failed 3 days ago; the wait times are 120 days after a success and 2 after a failure.
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO tblWarranty (AssetID, LastWarrantySuccess, LastWarrantyTry, ForceUpdate) VALUES (1, '2024-04-02', '2024-05-29', 0)");
            var asset = DeploymentJobTests.Stub<Ralvorix.Scanning.IAsset>(new Dictionary<string, object> { ["AssetID"] = "1", ["AssetIdNumeric"] = 1, ["AssetName"] = "pc1",
                ["Manufacturer"] = "Dell Inc.", ["SerialNumber"] = "5CD1234", ["Model"] = "Latitude 5440", ["AssetUnique"] = "pc1", ["SystemSKU"] = "0C0B", ["TblWaitTime"] =
                new Dictionary<string, WaitTimeField> { ["warranty"] = new WaitTimeField(69, "WARRANTY", 120, false), ["warrantyretry"] = new WaitTimeField(70, "WARRANTYRETRY", 2, false) } });
            var now = DeploymentJobTests.Stub<IDateTimeService>(new Dictionary<string, object> { ["GetDatabaseDateTime"] = new DateTime(2024, 6, 1) });

            new WarrantyScanService(DeploymentJobTests.Stub<IScanConfig>(new Dictionary<string, object>()), DB.Instance, DeploymentJobTests.Stub<IRegistryManager>(new Dictionary<string, object>()),
                now, DeploymentJobTests.Stub<IDellWarrantyScanner>(new Dictionary<string, object>())).AddAssetIfNeeded(asset, _sql.Connection);

            Assert.Equal("1", DB.Instance.ExecuteScalar(_sql.Connection, "SELECT AssetId FROM TsysWarrantyQueue"));
        }

        [Fact]
        public void ATablesRowSizeIsTheSpaceItsDataTakes()
        {
            DB.Instance.ExecuteNonQuery(_sql.Connection, "CREATE TABLE Asset_Journal (Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, TableName nvarchar(max) NULL)");
            DB.Instance.ExecuteNonQuery(_sql.Connection, "INSERT INTO Asset_Journal (TableName) VALUES (REPLICATE(CAST('x' AS nvarchar(max)), 300000))");

            Assert.InRange(DB.Instance.GetTableRowSizeInMb("Asset_Journal"), 0.25M, 1M);
        }
    }
}
