using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.DL.Infrastructure;
using PrineMex.Interfaces;
using PrineMex.Jobs;
using PrineMex.Utilities;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.License;
using Xunit;

namespace PrineMex.Implementation.Tests
{
    /// <summary>
    /// The service's deployment jobs as its job runner runs them, on the licence an install without a key has once
    /// its trial has ended.
    /// </summary>
    public class DeploymentJobTests
    {
        [Fact]
        public void WithoutADeploymentLicenceTheStarterJobStopsAtTheCheckAndTheRunNowDeploymentStaysQueued()
        {
            // The service's container, holding the one service the deployment scheduler takes from it.
            var container = new SimpleInjector.Container();
            container.RegisterInstance(Stub<IComputerScanning>(new Dictionary<string, object>()));
            typeof(DiContainer).GetField("_container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, container);
            var counter = Stub<ICounter>(new Dictionary<string, object>());
            var license = new RalvorixLicense(LicenseType.Unlicensed, LicenseStatus.Expired, "", "", DateTime.MinValue, 0, 1, counter, counter);
            var runNow = new List<DeploymentPackage> { new DeploymentPackage { PackageID = 1, AssetID = 1, PackageName = "Notepad++" } };
            var scanConfig = Stub<IScanConfig>(new Dictionary<string, object>
            {
                ["LicenseCache"] = Stub<ILicenseCache>(new Dictionary<string, object> { ["License"] = license }),
                ["DeploymentRunNowList"] = runNow,
                ["MaxDeploymentThreads"] = 10
            });
            var job = new DeploymentScheduleStarterJob(scanConfig, Stub<IDB>(new Dictionary<string, object>()), Stub<IDateTimeService>(new Dictionary<string, object>()));

            var run = Task.Run(() => job.Execute(null));

            // The job waits out its minute at the licence check; with the check passed it would have taken the
            // deployment at once (threads free: 10 - 2 - 0).
            Assert.False(run.Wait(TimeSpan.FromSeconds(2)));
            Assert.Single(runNow);
        }

        [Fact]
        public void EndingARunOfAScheduleThisServerOwnsRecordsTheRunAndReleasesTheSchedule()
        {
            using (var database = new SqlServerStandIn().LoadSchema())
            {
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO packageschedule (currentserver, activated) VALUES ('scan01', 1)");
                var scanConfig = Stub<IScanConfig>(new Dictionary<string, object> { ["ThisServer"] = "scan01" });
                var package = new DeploymentPackage { PackageScheduleID = 1, LastRun = new DateTime(2024, 5, 1, 10, 0, 0) };

                DeploymentConfig.UpdatePackageExecution(database.Connection, package, 1, DB.Instance, scanConfig, Stub<IDateTimeService>(new Dictionary<string, object>()));

                Assert.Equal(1, DB.Instance.ExecuteDataset(database.Connection, "SELECT Executed FROM PackageScheduleExecution WHERE PackageScheduleID = 1").Rows.Count);
                Assert.Equal("", DB.Instance.ExecuteDataset(database.Connection, "SELECT currentserver FROM packageschedule WHERE packagescheduleid = 1").Rows[0][0]);
            }
        }

        /// <summary>An interface whose properties and methods answer the values given by their names (or their type's default).</summary>
        internal static T Stub<T>(Dictionary<string, object> properties) where T : class
        {
            return (T)Stub(typeof(T), properties);
        }

        internal static object Stub(Type type, Dictionary<string, object> properties)
        {
            return new Properties(type, properties).GetTransparentProxy();
        }

        private sealed class Properties : RealProxy
        {
            private readonly Dictionary<string, object> _values;

            public Properties(Type type, Dictionary<string, object> values) : base(type)
            {
                _values = values;
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                string name = method.Name.StartsWith("get_") || method.Name.StartsWith("set_") ? method.Name.Substring(4) : method.Name;
                if (method.Name.StartsWith("set_"))
                {
                    _values[name] = call.InArgs[0];
                }
                object result;
                if (!_values.TryGetValue(name, out result))
                {
                    result = method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
                }
                return new ReturnMessage(method.ReturnType == typeof(void) ? null : result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AGroupScheduleWhoseFilterMatchesNoAssetOfTheGroupQueuesNoDeployment()
        {
            using (var database = new SqlServerStandIn().LoadSchema())
            {
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO tblAssets (AssetName, Assettype, Scanserver) VALUES ('pc01', -1, 'scan01')");
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO tblAssetCustom (AssetID, State) VALUES (1, '1')");
                DB.Instance.ExecuteNonQuery(database.Connection, "INSERT INTO tblassetgrouplink (AssetID, AssetGroupID) VALUES (1, 1)");
                var container = new SimpleInjector.Container();
                container.RegisterInstance(Stub<IComputerScanning>(new Dictionary<string, object>()));
                typeof(DiContainer).GetField("_container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, container);
                var counter = Stub<ICounter>(new Dictionary<string, object>());
                var license = new RalvorixLicense(LicenseType.Unlicensed, LicenseStatus.Valid, "", "", DateTime.MaxValue, 0, 1, counter, counter);
                // A one-time schedule on the group, due now, whose filter keeps only an asset named pc02.
                var package = new DeploymentPackage { PackageScheduleID = 1, PackageID = 1, LinkType = 1, AssetGroupID = 1, StartTime = new DateTime(2024, 5, 1, 9, 0, 0).Ticks,
                    Filters = "{\"filters\":{\"AssetName\":\"pc02\"},\"dateFomat\":\"yyyy-MM-dd\"}" };
                var runNow = new List<DeploymentPackage>();
                var scanConfig = Stub<IScanConfig>(new Dictionary<string, object>
                {
                    ["LicenseCache"] = Stub<ILicenseCache>(new Dictionary<string, object> { ["License"] = license }),
                    ["ThisServer"] = "scan01",
                    ["ConnectionString"] = DB.Instance.ConnectionString,
                    ["AfterScanDeployQueue"] = new ConcurrentQueue<string>(),
                    ["DeploymentAfterScanList"] = new List<DeploymentPackage>(),
                    ["DeploymentScheduleList"] = new List<DeploymentPackage> { package },
                    ["PackageProcessList"] = new List<DeploymentPackage>(),
                    ["DeploymentRunNowList"] = runNow
                });

                DeploymentScheduler.CheckPackageSchedules(DB.Instance, scanConfig, Stub<IDateTimeService>(new Dictionary<string, object> { ["GetDatabaseDateTime"] = new DateTime(2024, 5, 1, 10, 0, 0) }));

                Assert.Empty(runNow);
            }
        }
    }
}
