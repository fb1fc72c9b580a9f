using System;
using PrineMex.BL.Helper;
using PrineMex.BL.Licenses.Counters;
using PrineMex.BL.Licenses.LicenseFactories.TrialStart;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.License.TrialStart;
using PrineMex.Implementation.Tests;
using Xunit;

// The test classes point the static DB.Instance at their own database stand-in, so they must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The trial and scan server rules of the licence, joined as LicenseCacheBuilder joins them, on the service's
    /// schema in the SQL Server stand-in.
    /// </summary>
    public sealed class LicenseTests : IDisposable
    {
        private readonly SqlServerStandIn _database = new SqlServerStandIn().LoadSchema();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void ATrialWhoseFirstScanIsOlderThanItsTwentyDaysIsExpiredAndOpensNoFeatures()
        {
            DB.Instance.ExecuteNonQuery(_database.Connection, "INSERT INTO Tassets (ID, AssetUnique, firstSeen) VALUES (1, 'WORKGROUP\\PC1\\1', @firstSeen)",
                DB.Instance.NewDBParameter("@firstSeen", DateTime.UtcNow.AddDays(-30)));

            RalvorixLicense trial = Trial().Build(_database.Connection);

            Assert.Equal(LicenseStatus.Expired, trial.Status);
            Assert.False(trial.HasAccessToFeatures());
        }

        [Fact]
        public void AnInstallWithoutLicenceKeyIsOverItsLimitWithASecondScanServer()
        {
            DB.Instance.ExecuteNonQuery(_database.Connection, "INSERT INTO tsysASServers (Servername) VALUES ('SCAN1')");
            Assert.False(Trial().Build(_database.Connection).IsOverScanServerLimit(_database.Connection));

            DB.Instance.ExecuteNonQuery(_database.Connection, "INSERT INTO tsysASServers (Servername) VALUES ('SCAN2')");
            Assert.True(Trial().Build(_database.Connection).IsOverScanServerLimit(_database.Connection));
        }

        private static TrialLicenseFactory Trial()
        {
            var trialStart = new EarliestTrialStartLookup(new FirstScanTrialStartLookup(new SqlRepository()), new FirstTicketTrialStartLookup(new SqlRepository()));
            return new TrialLicenseFactory(trialStart, new DateTimeService(DB.Instance), 20, new LicensedAssetCounter(), new ScanServerCounter());
        }
    }
}
