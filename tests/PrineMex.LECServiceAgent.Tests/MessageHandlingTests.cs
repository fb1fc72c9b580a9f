using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Amazon.Kinesis.Model;
using Amazon.SQS.Model;
using EntityFramework.Toolkit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Configuration;
using PrineMex.DL.Repositories.ScanningTargetCredentials;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Implementation.Tests;
using PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;
using PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.BL.MessageHandling;
using PrineMex.LECServiceAgent.DL.Infrastructure;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Roundtrip;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Xunit;

namespace PrineMex.LECServiceAgent.Tests
{
    public class MessageHandlingTests
    {
        private static LecCommand Command(string messageType) => new LecCommand
        {
            TenantId = Guid.NewGuid(),
            MessageId = Guid.NewGuid(),
            TraceId = "trace-1",
            MessageType = messageType,
            EntityType = nameof(AssetMassEditMessageHandler),
            Action = "create",
            Payload = new JObject { ["cloudId"] = "cloud-1" }
        };

        // The IP range "Lab" (cloud id range-9) on scan server scan01, as a cloud command creates it.
        private static JObject LabRange() => JObject.FromObject(new
        {
            ServerName = "scan01", Enabled = true, Description = "Lab", CloudId = "range-9", Ipstart = "192.0.2.1", Ipend = "192.0.2.20", PingTimeout = 200, SipPort = 5060,
            ScanSchedule = new { Day1Time = "1900-01-01T00:00:00", Day2Time = "1900-01-01T00:00:00", Day3Time = "1900-01-01T00:00:00", Day4Time = "1900-01-01T00:00:00",
                Day5Time = "1900-01-01T00:00:00", Day6Time = "1900-01-01T00:00:00", Day7Time = "1900-01-01T00:00:00", Recurring = true, Waittime = 30 }
        });

        private static AssetMassEditMessageHandler MassEditHandler(Fake<IAssetJournalRepository> journal, IRoundTripJobExecutorFactory executors = null) =>
            new AssetMassEditMessageHandler(new Fake<IAssetRepository>().Object, new Fake<IDbContextFactory>().Object,
                new Fake<ISystemUpdateRepository>().Object, journal.Object, new Fake<IDateTimeService>().Object,
                new Fake<ICloudConfigurationRepository>().On("GetCloudConfiguration", a => new CloudConfiguration()).Object,
                executors ?? new Fake<IRoundTripJobExecutorFactory>().Object);

        [Fact]
        public void QueuedCommandIsJournaledAndItsResultSentBackBeforeTheMessageIsDeleted()
        {
            var journal = new Fake<IAssetJournalRepository>();
            var sent = new List<RoundtripEntity>();
            var executor = new Fake<IRoundtripJobExecutor>().On("SendRoundtripMessageAsync", a =>
            {
                sent.AddRange((IEnumerable<RoundtripEntity>)a[0]);
                return Task.CompletedTask;
            });
            var executors = new Fake<IRoundTripJobExecutorFactory>().On("Create", a => executor.Object);
            var sqs = new Fake<ISqsManager>();
            var db = new Fake<IDB>().On("NewDbConnection", a => new Fake<IDbConnection>().Object);
            var commands = new LecCommandManager(new LecMessageHandlerFactory(new IMessageHandler[] { MassEditHandler(journal, executors.Object) }), sqs.Object,
                db.Object, journal.Object, new Fake<IDbContextFactory>().Object, new Fake<IDateTimeService>().Object);
            var message = new Message { MessageId = "m1", ReceiptHandle = "receipt-1", Body = JsonConvert.SerializeObject(Command("CRUD ACTION")) };

            commands.HandleSqsMessages(new ReceiveMessageResponse { Messages = new List<Message> { message } }, "scan01", null, "queue-url");

            var record = (AssetJournalRecord)Assert.Single(journal.Calls, c => c.Method == "AddAndSave").Args[0];
            Assert.Equal(OnPremToLecMessageAction.Save, record.Action);
            var result = Assert.Single(JsonConvert.DeserializeObject<LecAcknowledgement>(record.Object).Messages);
            Assert.Equal(OnPremToLecMessageAction.DataCompare, result.Action);
            Assert.False(result.Success);
            Assert.False(Assert.Single(sent).IsSucces);
            Assert.Equal("receipt-1", Assert.Single(sqs.Calls, c => c.Method == "DeleteSqsMessage").Args[2]);
        }

        /// <summary>
        /// A cloud command's Intune target and the credential mapped to it are stored where the service's target and
        /// credential caches read them, and the handler moves the mark the service reloads Intune targets by. The
        /// cloud queue of a fresh install waits for the licence token, so the test hands the commands to the handlers.
        /// </summary>
        [Fact]
        public void IntuneTargetAndItsCredentialFromTheCloudAreReadByTheServicesCaches()
        {
            using (var database = new SqlServerStandIn().LoadSchema())
            {
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO tsysupdate (installationMode) VALUES (0); INSERT INTO tsysCredentials (Credtype, Credname) VALUES (13, 'Intune')");
                var contexts = new DbContextFactory();
                var clock = new Fake<IDateTimeService>().On("GetDatabaseDateTime", a => DateTime.Now).Object;
                var updates = new SystemUpdateRepository(clock, contexts);
                var targets = new IntuneScanningTargetRepository(contexts);
                var journal = new Fake<IAssetJournalRepository>().Object;
                var cloud = new Fake<ICloudConfigurationRepository>().On("GetCloudConfiguration", a => new CloudConfiguration()).Object;
                var executor = new Fake<IRoundtripJobExecutor>().On("SendRoundtripMessageAsync", a => Task.CompletedTask).Object;
                var executors = new Fake<IRoundTripJobExecutorFactory>().On("Create", a => executor).Object;
                LecCommand command = Command("CRUD ACTION");
                command.Payload = JObject.FromObject(new
                {
                    ServerName = "scan01", Enabled = true, Description = "Tenant", CloudId = "cloud-7",
                    ScanSchedule = new { Day1Time = "1900-01-01T00:00:00", Day2Time = "1900-01-01T00:00:00", Day3Time = "1900-01-01T00:00:00", Day4Time = "1900-01-01T00:00:00",
                        Day5Time = "1900-01-01T00:00:00", Day6Time = "1900-01-01T00:00:00", Day7Time = "1900-01-01T00:00:00", Recurring = true, Waittime = 30 }
                });
                new IntuneScanningTargetMessageHandler(targets, new ScanScheduleRepository(contexts), contexts, updates, journal, clock, cloud, executors).HandleMessage(command, database.Connection);
                command.Payload = JObject.FromObject(new { ScanningTargetId = 1, CloudId = "mapping-7", Credentials = new[] { new { CredId = 1, Priority = 0 } } });
                new IntuneScanningCredentialMappingMessageHandler(new IntuneScanningTargetCredentialRepository(contexts), targets, contexts, updates,
                    new SystemCredentialRepository(contexts), journal, clock, cloud, executors).HandleMessage(command, database.Connection);

                var cache = new IntuneScanningTargetCache(contexts, targets, new Fake<IScanConfig>().On("get_ThisServer", a => "scan01").Object);
                var credentials = new TsysIntuneScanningTargetCredentialCache();
                cache.Update(null, database.Connection);
                credentials.Update(database.Connection);

                IntuneScanningTarget target = Assert.Single(cache.CachedItems);
                Assert.Equal("Tenant", target.Description);
                Assert.Equal(new[] { 1 }, credentials.GetData(target.Id).Relations);
                Assert.IsType<DateTime>(DB.Instance.ExecuteScalar(database.Connection, "SELECT IntuneScanningTarget FROM tsysupdate"));
            }
        }

        /// <summary>
        /// A credential a cloud command creates (beside a credential of the console's, which takes the first id) and maps to
        /// an IP range by their cloud ids is the credential the console lists and the service's credential cache reads, and
        /// the service's range credential cache maps the range to it.
        /// </summary>
        [Fact]
        public void CredentialCreatedAndMappedByTheCloudIsTheOneTheServiceAndTheConsoleRead()
        {
            using (var database = new SqlServerStandIn().LoadSchema())
            {
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO tsysupdate (installationMode) VALUES (0); INSERT INTO tsysCredentials (Credtype, Credname) VALUES (3, 'Console SSH')");
                var contexts = new DbContextFactory();
                var clock = new Fake<IDateTimeService>().On("GetDatabaseDateTime", a => DateTime.Now).Object;
                var updates = new SystemUpdateRepository(clock, contexts);
                var journal = new Fake<IAssetJournalRepository>().Object;
                var cloud = new Fake<ICloudConfigurationRepository>().On("GetCloudConfiguration", a => new CloudConfiguration()).Object;
                var executor = new Fake<IRoundtripJobExecutor>().On("SendRoundtripMessageAsync", a => Task.CompletedTask).Object;
                var executors = new Fake<IRoundTripJobExecutorFactory>().On("Create", a => executor).Object;
                var credentials = new SystemCredentialRepository(contexts);
                var ranges = new IpRangeScanningTargetRepository(contexts);
                LecCommand command = Command("CRUD ACTION");
                command.Payload = JObject.FromObject(new { CloudId = "cred-9", CredName = "Cloud root", Username = "root", Password = "S3cret", Credtype = 3 });
                new ScanningCredentialMessageHandler(credentials, contexts, updates, journal, clock, new PrineMex.Utilities.Credentials.CredentialEncryptionManager(false), cloud, executors)
                    .HandleMessage(command, database.Connection);
                command.Payload = LabRange();
                new IpRangeScanningTargetMessageHandler(ranges, contexts, updates, journal, clock, cloud, executors).HandleMessage(command, database.Connection);
                command.Payload = JObject.FromObject(new { ScanningTargetCloudId = "range-9", CloudId = "mapping-9", Credentials = new[] { new { credCloudId = "cred-9", Priority = 0 } } });
                new IpRangeScanningCredentialMappingMessageHandler(new IpRangeScanningTargetCredentialRepository(contexts), ranges, credentials, contexts, journal, clock, updates, cloud, executors)
                    .HandleMessage(command, database.Connection);

                var rangeCredentials = new TsysIPRangeCredentialsCache();
                rangeCredentials.Update(database.Connection);
                int range = Convert.ToInt32(DB.Instance.ExecuteScalar(database.Connection, "SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart = '192.0.2.1'"));
                int credential = Assert.Single(rangeCredentials.GetData(range).Relations);
                Assert.Equal("Cloud root", DB.Instance.ExecuteScalar(database.Connection, "SELECT Credname FROM tsysCredentials WHERE CredID = " + credential));
                Assert.Equal(2, credential);
                Assert.IsType<DateTime>(DB.Instance.ExecuteScalar(database.Connection, "SELECT Credentials FROM tsysupdate"));
            }
        }

        /// <summary>
        /// An update that lists again the credential an IP range is already mapped to keeps that mapping.
        /// </summary>
        [Fact]
        public void MappingUpdateThatListsTheMappedCredentialAgainKeepsIt()
        {
            using (var database = new SqlServerStandIn().LoadSchema())
            {
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO tsysupdate (installationMode) VALUES (0); INSERT INTO tsysCredentials (Credtype, Credname) VALUES (3, 'Console SSH'); INSERT INTO tsysCredentials (Credtype, Credname) VALUES (3, 'Root')");
                var contexts = new DbContextFactory();
                var clock = new Fake<IDateTimeService>().On("GetDatabaseDateTime", a => DateTime.Now).Object;
                var updates = new SystemUpdateRepository(clock, contexts);
                var journal = new Fake<IAssetJournalRepository>().Object;
                var cloud = new Fake<ICloudConfigurationRepository>().On("GetCloudConfiguration", a => new CloudConfiguration()).Object;
                var executor = new Fake<IRoundtripJobExecutor>().On("SendRoundtripMessageAsync", a => Task.CompletedTask).Object;
                var executors = new Fake<IRoundTripJobExecutorFactory>().On("Create", a => executor).Object;
                var ranges = new IpRangeScanningTargetRepository(contexts);
                LecCommand command = Command("CRUD ACTION");
                command.Payload = LabRange();
                new IpRangeScanningTargetMessageHandler(ranges, contexts, updates, journal, clock, cloud, executors).HandleMessage(command, database.Connection);
                var mappings = new IpRangeScanningCredentialMappingMessageHandler(new IpRangeScanningTargetCredentialRepository(contexts), ranges, new SystemCredentialRepository(contexts), contexts, journal, clock, updates, cloud, executors);
                command.Payload = JObject.FromObject(new { ScanningTargetCloudId = "range-9", CloudId = "mapping-9", Credentials = new[] { new { CredId = 2, Priority = 0 } } });
                mappings.HandleMessage(command, database.Connection);
                command.Action = "update";
                mappings.HandleMessage(command, database.Connection);

                var rangeCredentials = new TsysIPRangeCredentialsCache();
                rangeCredentials.Update(database.Connection);
                int range = Convert.ToInt32(DB.Instance.ExecuteScalar(database.Connection, "SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart = '192.0.2.1'"));
                Assert.Equal(new[] { 2 }, rangeCredentials.GetData(range).Relations);
            }
        }

        [Fact]
        public void MassEditOfAnAssetTheAssetHandlerCreatedStoresTheValue()
        {
            using var sql = new SqlServerStandIn().LoadSchema();
            var contexts = new DbContextFactory();
            var assets = new AssetRepository(contexts);
            var clock = new Fake<IDateTimeService>().On("GetDatabaseDateTime", a => DateTime.Now);
            var config = new Fake<ICloudConfigurationRepository>().On("GetCloudConfiguration", a => new CloudConfiguration());
            var journal = new Fake<IAssetJournalRepository>();
            var sent = new List<RoundtripEntity>();
            var executors = new Fake<IRoundTripJobExecutorFactory>().On("Create", a => new Fake<IRoundtripJobExecutor>().On("SendRoundtripMessageAsync", m =>
            {
                sent.AddRange((IEnumerable<RoundtripEntity>)m[0]);
                return Task.CompletedTask;
            }).Object);
            new AssetMessageHandler(assets, new Fake<IScanConfig>().Object, new AssetCustomRepository(contexts), new Fake<PrineMex.IBL.ICleanup>().Object, contexts,
                    new Fake<ISystemUpdateRepository>().Object, journal.Object, new Fake<IDB>().Object, clock.Object, config.Object, executors.Object)
                .HandleMessage(new LecCommand { TenantId = Guid.NewGuid(), MessageId = Guid.NewGuid(), TraceId = "t1", MessageType = "CRUD ACTION", EntityType = nameof(AssetMessageHandler), Action = "create",
                    Payload = JObject.FromObject(new { cloudId = "cloud-7", assetName = "pc7", assetType = 4, assetCustom = new { state = 1 } }) }, sql.Connection);

            new AssetMassEditMessageHandler(assets, contexts, new Fake<ISystemUpdateRepository>().Object, journal.Object, clock.Object, config.Object, executors.Object)
                .HandleMessage(new LecCommand { TenantId = Guid.NewGuid(), MessageId = Guid.NewGuid(), TraceId = "t2", MessageType = "CRUD ACTION", EntityType = nameof(AssetMassEditMessageHandler), Action = "update",
                    Payload = JObject.FromObject(new { cloudId = "edit-1", assetList = new[] { new { assetId = 0, cloudId = "cloud-7" } }, setFields = new { Custom1 = "rack 4" } }) }, sql.Connection);

            // The add's result and the edit's, both successful.
            Assert.Equal(2, sent.Count);
            Assert.All(sent, result => Assert.True(result.IsSucces, result.Message));
            Assert.Equal("rack 4", PrineMex.DL.Infrastructure.DB.Instance.ExecuteScalar(sql.Connection, "SELECT Custom1 FROM tAssetCustom"));
        }

        private static AssetRelationMessageHandler RelationHandler(DbContextFactory contexts, List<RoundtripEntity> sent) =>
            new AssetRelationMessageHandler(new AssetRelationRepository(contexts), contexts, new Fake<ISystemUpdateRepository>().Object, new Fake<IAssetJournalRepository>().Object,
                new Fake<IDateTimeService>().On("GetDatabaseDateTime", a => DateTime.Now).Object,
                new Fake<ICloudConfigurationRepository>().On("GetCloudConfiguration", a => new CloudConfiguration()).Object,
                new Fake<IRoundTripJobExecutorFactory>().On("Create", a => new Fake<IRoundtripJobExecutor>().On("SendRoundtripMessageAsync", m =>
                {
                    sent.AddRange((IEnumerable<RoundtripEntity>)m[0]);
                    return Task.CompletedTask;
                }).Object).Object);

        private static LecCommand RelationCommand(string action, JToken payload)
        {
            LecCommand command = Command("CRUD ACTION");
            command.Action = action;
            command.Payload = payload;
            return command;
        }

        /// <summary>
        /// An update that moves a relation to another child asset finds the relation by its RelationId and stores the new child.
        /// </summary>
        [Fact]
        public void RelationUpdateThatMovesTheLinkToAnotherChildUpdatesThatRelation()
        {
            using var sql = new SqlServerStandIn().LoadSchema();
            var sent = new List<RoundtripEntity>();
            var handler = RelationHandler(new DbContextFactory(), sent);

            handler.HandleMessage(RelationCommand("create", JObject.FromObject(new { cloudId = "rel-1", parentAssetId = 1, childAssetId = 2, type = 1 })), sql.Connection);
            handler.HandleMessage(RelationCommand("update", JObject.FromObject(new { cloudId = "rel-1", relationId = 1, parentAssetId = 1, childAssetId = 3, type = 1 })), sql.Connection);

            Assert.Equal(2, sent.Count);
            Assert.All(sent, result => Assert.True(result.IsSucces, result.Message));
            Assert.Equal(3, Convert.ToInt32(DB.Instance.ExecuteScalar(sql.Connection, "SELECT ChildAssetID FROM AssetRelation WHERE ID = 1")));
        }

        /// <summary>
        /// One item without a cloud id in a list the cloud sends is skipped on its own; the items after it are still handled.
        /// </summary>
        [Fact]
        public void ListItemWithoutACloudIdDoesNotStopTheItemsAfterIt()
        {
            using var sql = new SqlServerStandIn().LoadSchema();
            var sent = new List<RoundtripEntity>();

            RelationHandler(new DbContextFactory(), sent).HandleMessage(RelationCommand("create", JArray.FromObject(new object[]
            {
                new { cloudId = "rel-1", parentAssetId = 1, childAssetId = 2, type = 1 },
                new { parentAssetId = 1, childAssetId = 3, type = 1 },
                new { cloudId = "rel-3", parentAssetId = 1, childAssetId = 4, type = 1 }
            })), sql.Connection);

            Assert.Equal(new[] { "rel-1", "rel-3" }, sent.Select(result => result.CloudId));
            Assert.Equal(2, Convert.ToInt32(DB.Instance.ExecuteScalar(sql.Connection, "SELECT COUNT(*) FROM AssetRelation")));
        }

        /// <summary>
        /// Unlinking removes the agent's own cloud settings and leaves the public settings stored for another environment.
        /// </summary>
        [Fact]
        public void RemovingTheRemoteConfigurationKeepsThePublicSettingsOfAnotherEnvironment()
        {
            using (var database = new SqlServerStandIn().LoadSchema())
            {
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO RemoteConfiguration (Category, Environment, ConfigurationKey, ConfigurationValue) VALUES " +
                    "(0, 0, '.crsettings', 'a'), (0, 0, '.crsettings.public', 'b'), (0, 6, '.crsettings.public', 'c')");
                var contexts = new DbContextFactory();

                new CloudApiManager(contexts, new Fake<ICloudConfigurationRepository>().Object, new Fake<IEnterpriseServiceAgent>().Object, new RemoteConfigurationRepository(contexts),
                    new Fake<ISystemUpdateRepository>().Object, new Fake<ILecAuthenticationManager>().Object, new Fake<IScanConfig>().Object, new Fake<IDB>().Object).RemoveRemoteConfiguration();

                Assert.Equal("c", DB.Instance.ExecuteScalar(database.Connection, "SELECT ConfigurationValue FROM RemoteConfiguration"));
            }
        }

        [Fact]
        public void CommandOfAnUnknownMessageTypeIsRejected()
        {
            var journal = new Fake<IAssetJournalRepository>();

            Assert.Throws<ArgumentException>(() => MassEditHandler(journal).HandleMessage(Command("QUERY"), new Fake<IDbConnection>().Object));
            Assert.Empty(journal.Calls);
        }

        [Fact]
        public void FactoryPicksTheHandlerNamedByTheEntityType()
        {
            var handler = MassEditHandler(new Fake<IAssetJournalRepository>());
            var factory = new LecMessageHandlerFactory(new IMessageHandler[] { handler });

            Assert.Same(handler, factory.GetMessageHandler(Command("CRUD ACTION")));
            Assert.Throws<NotImplementedException>(() => factory.GetMessageHandler(new LecCommand { EntityType = "AssetMessageHandler" }));
        }

        [Fact]
        public void JournalProcessSkipsBlackListedTablesAndKeepsPingsInTheJournal()
        {
            var records = new List<AssetJournalRecord>
            {
                new AssetJournalRecord { Id = 1, Action = OnPremToLecMessageAction.Insert, EntityTable = "Empty_ActiveDirectory" },
                new AssetJournalRecord { Id = 2, Action = OnPremToLecMessageAction.Insert, EntityTable = "Scanu" },
                new AssetJournalRecord { Id = 3, Action = OnPremToLecMessageAction.Ping }
            };
            var repository = new Fake<IAssetJournalRepository>().On("Take", a => records);
            var kinesis = new Fake<IAwsKinesisManager>()
                .On("GetKinesisServiceAgent", a => new Fake<IKinesisServiceAgent>().Object)
                .On("PrepareAwsRequestsAsync", a => Task.FromResult(new List<PutRecordsResponse>()));
            var manager = new AssetJournalManager(repository.Object, new Fake<IDbContextFactory>().Object, new AssetJournalTrackerBlackList(),
                kinesis.Object, new Fake<IEnterpriseServiceAgent>().Object, new Fake<ICloudConfigurationRepository>().Object,
                new Fake<IAsServerRepository>().Object, new Fake<IDatabaseSqlServerManager>().Object, new Fake<IDB>().Object,
                new Fake<IScanConfig>().Object, new Fake<ISystemConfig>().Object, new Fake<IDateTimeService>().Object,
                new Fake<IScanningQueueStatusManager>().Object, new Fake<IInstallationDataManager>().Object, new Fake<ISystemReportRepository>().Object,
                new Fake<ILecLicenseManager>().Object, new Fake<ILecAuthenticationManager>().Object, new Fake<ICloudSyncStatusManager>().Object,
                new Fake<ISqsManager>().Object, new Fake<ICloudApiManager>().Object, new RefreshLicenseTokenManager());

            manager.Process(new CloudConfiguration { ClientKey = Guid.NewGuid(), InstallKey = Guid.NewGuid() }, null);

            var sent = (IList<LecObject>)Assert.Single(kinesis.Calls, c => c.Method == "PrepareAwsRequestsAsync").Args[3];
            Assert.Equal(new long[] { 1, 3 }, sent.Cast<AssetJournalRecord>().Select(r => r.Id));
            var removed = ((Expression<Func<AssetJournalRecord, bool>>)Assert.Single(repository.Calls, c => c.Method == "RemoveBy").Args[0]).Compile();
            Assert.Equal(new long[] { 1, 2 }, records.Where(removed).Select(r => r.Id));
        }

        /// <summary>
        /// A table keyed to the asset table is read through that key: its rows of an asset are sent, a row of no asset is not.
        /// </summary>
        [Fact]
        public void StandardReaderReadsTheRowsOfATableKeyedToTheAssets()
        {
            using (var database = new SqlServerStandIn().LoadSchema())
            {
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO tblAssetCustom (AssetID, Model) VALUES (1, 'T14'); INSERT INTO tblAssetCustom (AssetID, Model) VALUES (NULL, 'none')");
                var table = new TableSchema("tblAssetCustom", "dbo");
                var key = new ForeignKeySchema { ForeignTableName = "tblAssets" };
                key.Columns.Add(new RelationSchema { ColumnName = "AssetID" });
                table.ForeignKeys.Add(key);

                var rows = new PrineMex.LECServiceAgent.DL.StandardTableReader(new Fake<IDateTimeService>().Object, new AssetJournalTrackerBlackList())
                    .Read(new Connection(DB.Instance), database.Connection, table).ToList();

                Assert.Equal("T14", Assert.Single(rows).Values["Model"]);
            }
        }
    }
}
